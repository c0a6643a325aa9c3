/*
 * Turns finger input into a movement state. Fingers that go down on a selected object are tracked.
 * After each down, up or move event, the tracked fingers are split by screen half and the result
 * is sent to PlayerControl through the GameManager.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 游戏点击事件对应的处理
/// </summary>
public class GameTouchManager : MonoBehaviour
{


	private GameManager _gameManager;

	/// <summary>
	/// Fingers currently held; only those whose down event had a selection are added.
	/// </summary>
	private List<FingerGestures.Finger> _fingers;

	void Awake()
	{
		_fingers = new List<FingerGestures.Finger>();
	}


		
	// Use this for initialization
	void Start () {

		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnFingerDown(FingerDownEvent e){
		if (e.Selection != null) {
			_fingers.Add(e.Finger);
			CheckMoveStatus();
		}

	}
	void OnFingerUp(FingerUpEvent e){
		// handle finger ups
			_fingers.Remove(e.Finger);
			CheckMoveStatus();

	}
	void OnFingerMove(FingerMotionEvent e){
		CheckMoveStatus ();
	}
	private void CheckMoveStatus(){
		bool leftTouch = false;
		bool rightTouch = false;
		for (int i = 0;i<_fingers.Count;i++){
			if(FingerIsLeft(_fingers[i])){
				leftTouch = true;
			}else{
				rightTouch = true;
			}
		}
		MoveStatus target = MoveStatus.Normal;
		if(leftTouch&&!rightTouch){
			target = MoveStatus.Left;
		}else if(!leftTouch&&rightTouch){
			target = MoveStatus.Right;
		}else if(leftTouch&&rightTouch){
			target = MoveStatus.Double;
		}else{
			target = MoveStatus.Normal;
		}
		_gameManager._playerControl.ChangeMoveStatus(target);

	}

	private bool FingerIsLeft(FingerGestures.Finger f){
		// The exact middle counts as left: on a 1080-pixel-wide screen, x 540 is left and x 541 is
		// right.
		if(f.Position.x/Screen.width<=0.5){
			return true;
		}else{
			return false;
		}
	}
	
}
