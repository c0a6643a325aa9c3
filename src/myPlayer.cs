using UnityEngine;

public class myPlayer : MonoBehaviour {

	GameManager _gameManager;
	string _spriteName;
	UISprite _sprite;
	
	void Awake()
	{
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		_sprite = gameObject.GetComponent<UISprite>();
		// The idle sprite name is kept so Reset can restore it after the death animation.
		_spriteName = _sprite.spriteName;
	}

	// Use this for initialization
	void Start () {
	
	}

	// 玩家復活
	public void  Reset()
	{
		UISpriteAnimation uis = gameObject.GetComponent<UISpriteAnimation>();
		if(uis != null)
		{
			// PlayDead adds a new animation component on every call. Removing it here stops the
			// death frames from overriding the restored sprite.
			Destroy(uis);
		}

		_sprite.spriteName = _spriteName;
		_sprite.MakePixelPerfect();
	}

	// 玩家死亡
	public void PlayDead()
	{
		UISpriteAnimation uis = gameObject.AddComponent<UISpriteAnimation>();
		uis.loop = false;
		if(gameObject.name == "LeftPlayer")
		{
			uis.namePrefix = "anyellow";
		}
		else
		{
			uis.namePrefix = "anred";
		}
		uis.framesPerSecond = 12;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The stone check runs before the status check, so a stone collision is handled in any
		// game status but Over: once the game is over, no stone kills again.
		if(other.gameObject.name == "Stone" && _gameManager._game._gameStatus != GameStatus.Over)
		{
			bool isLeft = false;

			if(gameObject.name == "LeftPlayer")
			{
				isLeft = true;
			}

			PlayDead();
			gameObject.GetComponent<SoundPlay>().PlaySound();
			_gameManager._playerControl.PlayerDead(isLeft);
			_gameManager._game.OverGame();
		}
		
		// Snow and coins count only while the game status is Start (playing).
		if(_gameManager._game._gameStatus != GameStatus.Start)
		{
			return;
		}
		
		if(other.gameObject.tag == "Snow")
		{
			if(gameObject.name == "LeftPlayer")
			{
				_gameManager._game._leftSnow.Play();
			}
			else
			{
				_gameManager._game._rightSnow.Play();
			}
		}
		
		if(other.gameObject.tag == "Coin")
		{
			Coin cs = other.gameObject.GetComponent<Coin>();
			other.gameObject.GetComponent<SoundPlay>().PlaySound();
			cs.AddCoin();
		}
		
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		// Snow is stopped on exit in any status, so an effect started while running is not left
		// playing.
		if(other.gameObject.tag == "Snow")
		{
			if(gameObject.name == "LeftPlayer")
			{
				_gameManager._game._leftSnow.Stop();
			}
			else
			{
				_gameManager._game._rightSnow.Stop();
			}
		}
	}
}
