/*
 * Moves one pooled coin. StartMove adds a looping coin sprite animation if it is missing and
 * tweens the coin down to local y -1000 at the given speed. On pickup, AddCoin stops that tween
 * once and flies the coin to the UI coin sprite. When that flight completes, AddCoinComplete
 * credits Game and deactivates the coin so Game can reuse it.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {

	[HideInInspector]
	public bool isAdd;			//是否加成

	private GameManager _gameManager;

	void Start()
	{
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void StartMove(float speed)
	{
		//添加引用
		if(gameObject.GetComponent<UISpriteAnimation>() == null)
		{//没有添加 则添加
			UISpriteAnimation encropAnim = gameObject.AddComponent<UISpriteAnimation>() as UISpriteAnimation;
			encropAnim.namePrefix = "coin";
			encropAnim.loop = true;
			encropAnim.framesPerSecond = 12;
		}

		iTween.MoveTo(gameObject, iTween.Hash("y", -1000, "speed", speed, "islocal", true, "easetype", "linear"));
		// Cleared on every launch so a reused coin can be collected again after an earlier pickup
		// set it.
		isAdd = false;
	}

	public void PauseMove()
	{
		iTween.Pause(gameObject);
	}

	public void ResumeMove()
	{
		iTween.Resume();
	}

	/// <summary>
	/// 被吃掉了，移动终止，飞向金币删掉
	/// </summary>
	public void AddCoin()
	{
		//是否加成，不停加成，是由于可能出现两个triggerEnter
		if(isAdd)
		{
			return;
		}
		isAdd = true;
		
		iTween.Stop(gameObject);
		StartCoroutine(DelayCall());
	}

	private IEnumerator DelayCall()
	{
		yield return new WaitForSeconds(0.01f);

		// The target is divided by Game's _sacle to offset the uniform scale Game applies to its
		// own transform; oncomplete calls AddCoinComplete on this coin after 1 s.
		iTween.MoveTo(gameObject, iTween.Hash("position", _gameManager._UI.objCoinSprite.transform.localPosition/_gameManager._game._sacle, "time", 1, "easetype", "easeOutQuad", "oncomplete", "AddCoinComplete", "islocal", true));
	}

	public void AddCoinComplete()
	{
		GameManager _gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		_gameManager._game.AddCoin();

		gameObject.SetActive(false);
	}
}
