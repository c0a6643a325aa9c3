/*
 * Handles trigger hits for the flying player only while Game's status is Start: a collider named
 * Stone hides that stone's sprites, and a Coin-tagged object plays its sound and is collected.
 */
using UnityEngine;

/// <summary>
/// 飞行器玩家，限制和 playercontrol比较像，玩家是不会撞到 石头等的。
/// </summary>
public class FlyPlayer : MonoBehaviour {

	private GameManager _gameManager;

	void Start()
	{
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		//只有游戏进行时，才会有效碰撞
		if(_gameManager._game._gameStatus != GameStatus.Start)
		{
			return;
		}

		if(other.gameObject.name == "Stone")
		{
			// The Stone component sits two levels above the collider, hence parent.parent.
			_gameManager._game.FlyTouchStone(other.transform.parent.parent.gameObject);
		}
		else if(other.gameObject.tag == "Coin")
		{
			Coin coin = other.gameObject.GetComponent<Coin>();
			other.gameObject.GetComponent<SoundPlay>().PlaySound();
			coin.AddCoin();
		}
	}
}
