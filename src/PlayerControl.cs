/*
 * Places two player figures and the camera according to a movement state. ChangeMoveStatus maps
 * the requested state to horizontal targets, then tweens the figures over 0.3 s and the camera
 * over 0.5 s. The pause, resume, stop and reset methods act on those same figures. Camera shake
 * and return run after a short coroutine delay once the camera's tweens are stopped. PlayerDead
 * uses a brief scale tween as a timer whose completion shows an eye.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Normal keeps both figures at their start positions, Left and Right shift both toward one side,
/// and Double spreads them apart.
/// </summary>
public enum MoveStatus{
	Normal,
	Left,
	Right,
	Double
}

//关键的角色控制类
public class PlayerControl : MonoBehaviour {

	[HideInInspector]
	public MoveStatus currentStatus = MoveStatus.Normal;
	public GameObject objLeftPlayer;
	public GameObject objRightPlayer;
	public GameObject objLeftEye;
	public GameObject objRightEye;
	[HideInInspector]
	public float leftStartPosition = -34;
	[HideInInspector]
	public float rightStartPosition  = 34;
	/// <summary>
	/// Example with the defaults: Left puts the figures at -268 and -200, Right at 200 and 268, and
	/// Double at -268 and 268.
	/// </summary>
	public int moveRange = 234;
	[HideInInspector]
	public GameObject tcamera;
	private float cameraRange = 40;//摄像机移动的距离
	
	private GameManager _gameManager;
	private double _lastGameOverTime;
	
	void Awake(){
		tcamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	//角色a,角色b 的移动
	public void ChangeMoveStatus(MoveStatus target){
		// Resolved on first use rather than in Awake.
		if(_gameManager == null){
			_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		}
		// Input is ignored unless the game is Start (playing) and no fly is active.
		if(_gameManager._game._gameStatus != GameStatus.Start ||  _gameManager._game.isFly){
			return;
		}
		// Game is told of every accepted request, even when the state does not change.
		_gameManager._game.ChangeMoveStatus(target);
		if(target != currentStatus){
			// A target of 0 means that figure stays where it is, so no start or moved position may
			// be exactly 0.
			float ncx = 0;
			float na = 0;
			float nb = 0;

			switch(target){
			case MoveStatus.Normal:
				na = leftStartPosition;
				nb = rightStartPosition;
				break;
			case MoveStatus.Left:
				// Coming from Double, the left figure is already at -268, so only the right figure
				// moves.
				if(currentStatus!=MoveStatus.Double){
					na = leftStartPosition - moveRange;
				}
				nb = rightStartPosition - moveRange;
				ncx = -cameraRange;
				break;
			case MoveStatus.Right:
				na = leftStartPosition + moveRange;
				if(currentStatus!=MoveStatus.Double){
					nb = rightStartPosition + moveRange;
				}
				ncx = cameraRange;
				break;
			case MoveStatus.Double:
				// From Left only the right figure moves outward, and from Right only the left one.
				if(currentStatus!=MoveStatus.Left){
					na = leftStartPosition - moveRange;
				}
				if(currentStatus!=MoveStatus.Right){
					nb = rightStartPosition + moveRange;
				}
				break;
			default:
				break;
			}
			if(na !=0){
			// Stopping first keeps an earlier tween on the figure from competing with the new one.
			iTween.Stop(objLeftPlayer);
			iTween.MoveTo(objLeftPlayer,iTween.Hash("x",na,"time",0.3f,"islocal",true));
			}
			if(nb != 0){
				iTween.Stop(objRightPlayer);
				iTween.MoveTo(objRightPlayer,iTween.Hash("x",nb,"time",0.3f,"islocal",true));
			}
			
			// The camera moves to -40 or 40 for one side and returns to 0 for Normal and Double.
			iTween.MoveTo(tcamera,iTween.Hash("x",ncx,"time",0.5f,"easetype","easeInOutCubic","islocal",true));
			currentStatus = target;
		}
	}
	//暂停游戏
	public void PausePlayer(){
		iTween.Pause(objLeftPlayer);
		iTween.Pause(objRightPlayer);
	}
	//继续游戏
	
	public void ResumePlayer(){
		iTween.Resume(objLeftPlayer);
		iTween.Resume(objRightPlayer);
	}
	
	public void StopMove(){
		iTween.Stop(objLeftPlayer);
		iTween.Stop(objRightPlayer);
	}
	//重置
	public void Reset(){
		// Snaps both figures back to their start positions and Normal without tweening, hides both
		// eyes and resets each figure's myPlayer.
		objLeftPlayer.transform.localPosition = new Vector3(leftStartPosition,0,0);
		objRightPlayer.transform.localPosition = new Vector3(rightStartPosition,0,0);
		currentStatus = MoveStatus.Normal;
		objLeftEye.SetActive(false);
		objRightEye.SetActive(false);
		myPlayer p = objLeftPlayer.GetComponent<myPlayer>();
		p.Reset();
		myPlayer p2 = objRightPlayer.GetComponent<myPlayer>();
		p2.Reset();
	}
	
	public void RestCamera(){
		iTween.Stop(tcamera);
		StartCoroutine(DelayRestCamera());
	}
	
	/// <summary>
	/// Stops the camera's tweens at once, then starts the shake after a short delay.
	/// </summary>
	public void ShakeCamera(){
		iTween.Stop(tcamera);
		StartCoroutine(DelayShakeCamera());
	}
	
	// shakes the camera after a short delay
	private IEnumerator DelayShakeCamera(){
		yield return new WaitForSeconds(0.01f);
		
		iTween.ShakePosition(tcamera,iTween.Hash("x",15,"y",15
		                                          ,"time",0.8f,"islocal",true
		                                          ,"oncomplete",string.Empty
		                                          ,"oncompletetarget",gameObject));
	}
	public void CameraShakeComplete(){
		StartCoroutine(DelayRestCamera());
	}
	
	// moves the camera back to initial position with 0 x delay
	private IEnumerator DelayRestCamera(){
		yield return new WaitForSeconds(0.01f);
		
		iTween.MoveTo(tcamera,iTween.Hash("x",0,"time",0.5f,"easetype","easeInOutCubic","islocal",true));
	}
	
	//玩家死亡 大小扩大
	public void PlayerDead(bool isLeft){
		// A second call within 100 ms stops the pending scale tween and returns, so neither eye is
		// shown.
		if(Time.realtimeSinceStartup - _lastGameOverTime < 0.100f){
			iTween.Stop(gameObject);
			return;
		}else{
			_lastGameOverTime = Time.realtimeSinceStartup;
		}
		// The 0.1 s scale tween works as a timer. Its completion calls ShowEye with the opposite
		// side, so a left death shows the right eye.
		iTween.ScaleTo(gameObject,iTween.Hash("x",1,"time",0.1f,"islocal",true
		                                      ,"oncomplete","ShowEye"
		                                      ,"oncompleteparams",!isLeft
		                                      
		));
	}
	//显示眼睛
	public void ShowEye(bool isLeft){
		if(isLeft){
			objLeftEye.SetActive(true);
		}else{
			objRightEye.SetActive(true);
		}
	}

}
