/*
 * Runs the core loop. Awake scales this object to the screen and loads the saved best score and
 * guide flag, and Start gathers the walls, backgrounds and controllers. StartGame first runs a
 * step-by-step guide until it is finished, then begins a run. During a run AddScore counts points
 * and every SpeedUpCount points spawns coins and raises stone and background speed through
 * GetSpeed, while Fly and OverFly switch a faster flying mode on and off. OverGame stops movement
 * and reports results, ContinueGame sells a continue whose price doubles, and QuitGame stores the
 * best score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// Resume is a transitional status: collisions and scoring count only in Start, which
/// ResumeCompleteGame sets again.
/// </summary>
public enum GameStatus{
	Start,
	Pause,
	Resume,
	Over
}

/// <summary>
/// Chosen in Fly; while isFly is set GetSpeed multiplies by 4 for Big and by 3 for Small.
/// </summary>
public enum FlyType{
	Small,
	Big
}

public class Game : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// Number of game overs this session; it is checked before incrementing, so the ad coroutine
	/// starts on the 1st, 4th, 7th game over and so on.
	/// </summary>
	private int overCount;

	[HideInInspector]
	public int SpeedUpCount = 10;			//速度会加快到底需要多少个

	private string BestScoreKey = "BestScoreKey";

	[HideInInspector]
	public MoveStone _stoneControl;			//帮助石头的加速，减速
	[HideInInspector]
	public PlayerControl _playerControl;	//背景的碰撞...
	[HideInInspector]
	public UILabel _lblScore;				//当前得分
	[HideInInspector]
	public GameStatus _gameStatus;			//当前的游戏状态共5种
	[HideInInspector]
	public SnowAnimation _leftSnow;			//左边下雪动画
	[HideInInspector]
	public SnowAnimation _rightSnow;		//右边下雪动画

	[HideInInspector]
	public GameManager _gameManager;
	private List<MoveBG> _walls;
	private List<MoveBG> _bgs;				//本身的物体类比
	/// <summary>
	/// Pool of six coin objects, created on the first MakeCoin and reused after that.
	/// </summary>
	private List<GameObject> _coins;		//金币

	//引导
	private static string GuideKey = "GuideKey";
	private int _guideStep;				//引导步奏
	private double _guideTime;			//引导两步操作中间的间隔

	public GameObject objBGLayer;
	public GameObject objPlayerControl;
	public GameObject objStoneLayer;
	public GameObject objScore;

	public GameObject objGuideLeft;
	public GameObject objGuideRight;
	public GameObject objGuideLabel;
	public GameObject objLeftSnow;
	public GameObject objRightSnow;
	public GameObject objCoinLayer;
	public GameObject objGameUI;

	[HideInInspector]
	public bool _isGuide;				//是否是引导

	[HideInInspector]
	public int _score;

	private int _coin;					//需要多记录个金币数量。
	private int _bestScore;
	private MoveBG _moveBg;
	private bool _PlayedGuide;
	private int _continueTimes;			//总的继续次数
	private int _playCont;				//升级大结算 播放的分数            
	[HideInInspector]
	public float _sacle;				//背景不是相对的了，缩放

	//====飞行器
	[HideInInspector]
	public bool isFly;
	/// <summary>
	/// Score at which AddScore ends the flight: the score at Fly plus 20 for small or 50 for big.
	/// </summary>
	private int flyTargetScore;		//当前分数+20/50分为止
	public GameObject objBigFly;
	public GameObject objSmallFly;
	public GameObject prefabCoin;

	/// <summary>
	/// Real time of the last fly line; Update spawns a new one at most every 0.3 s while flying.
	/// </summary>
	private float lastMakeFlyTileTime;
	public GameObject prefabFlyLine;	//会飞过的格子
	private FlyType _flyFype;

	void Awake()
	{
		_walls = new List<MoveBG>();
		_bgs = new List<MoveBG>();
		_coins = new List<GameObject>();

		// The guide counts as played only when the stored string equals "true", which the guide's
		// last step writes.
		if(PlayerPrefs.GetString(GuideKey) == "true")
		{
			_PlayedGuide = true;
		}
		_bestScore = PlayerPrefs.GetInt(BestScoreKey);

		// 设置缩放比例
		_sacle = 16f * Screen.width / 9.5f / Screen.height;
		transform.localScale = new Vector3(_sacle, _sacle, _sacle);
	}

	void Start () 
	{
		//墙体的背景
		GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
		foreach(GameObject go in walls)
		{
			_walls.Add(go.GetComponent<MoveBG>());
		}

		GameObject[] bgs = GameObject.FindGameObjectsWithTag("BG");
		foreach(GameObject go in bgs)
		{
			_bgs.Add(go.GetComponent<MoveBG>());
		}

		//石头
		_stoneControl = objStoneLayer.GetComponent<MoveStone>();
		_playerControl = objPlayerControl.GetComponent<PlayerControl>();
		_lblScore = objScore.GetComponent<UILabel>();
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

		// Starting in Over keeps collisions and AddScore inactive until StartGame or StartGuide
		// sets Start.
		_gameStatus = GameStatus.Over;
		_leftSnow = objLeftSnow.GetComponent<SnowAnimation>();
		_rightSnow = objRightSnow.GetComponent<SnowAnimation>();

		_moveBg = objBGLayer.GetComponent<MoveBG>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//===检测引导
		if(_isGuide)
		{
			if(_gameStatus == GameStatus.Start)
			{
				//控制时间 1s重复点击显示不出来
				if(Time.realtimeSinceStartup - _guideTime > 1)
				{
					// Steps 3 and 4 leave ms at Normal, so they advance once the player is back in
					// Normal; step 5 also waits for Normal and then ends the guide.
					MoveStatus ms = MoveStatus.Normal;
					bool quit = false;
					if(_guideStep == 0){
						ms = MoveStatus.Left;
					}
					else if(_guideStep == 1)
					{
						ms = MoveStatus.Right;
					}
					else if(_guideStep == 2)
					{
						ms = MoveStatus.Double;
					}
					else if(_guideStep == 5)
					{
						quit = true;
					}

					//判断是否相等，ms是引导处，currentStatus是实际运动状态，如果是相等的，且不是最后一步，进入下一步，必须等待1s后才能响应
					if(_playerControl.currentStatus == ms)
					{
						if(quit)
						{
							objGuideLabel.SetActive(false);
							PlayerPrefs.SetString(GuideKey, "true");
							_PlayedGuide = true;
							//开始游戏
							StartGame();
							return;
						}
						else
						{
							_guideStep++;
							if(_guideStep == 1)
							{
								objGuideLabel.GetComponent<UILabel>().text = Localization.Get("GUIDE2");
								objGuideLeft.SetActive(false);
								objGuideRight.SetActive(true);
							}
							else if(_guideStep == 2)
							{
								objGuideLabel.GetComponent<UILabel>().text = Localization.Get("GUIDE3");
								objGuideLeft.SetActive(true);
								//重置来两个箭头
								objGuideLeft.GetComponent<TweenAlpha>().ResetToBeginning();
								objGuideRight.GetComponent<TweenAlpha>().ResetToBeginning();

							}
							else if(_guideStep == 3)
							{
								//让两个消失
								objGuideLabel.GetComponent<UILabel>().text = Localization.Get("GUIDE4");
								objGuideLeft.SetActive(false);
								objGuideRight.SetActive(false);
							}
							else if(_guideStep == 4)
							{
								objGuideLabel.GetComponent<UILabel>().text = Localization.Get("GUIDE5");
								// Restarting the timer keeps the GUIDE5 text up for at least 1 s
								// before the guide can finish.
								_guideTime = Time.realtimeSinceStartup;
							}
						}
					}
				}
			}
		}

		//===生成关键帧
		if(_gameStatus == GameStatus.Start)
		{
			//飞行状态，生成线条
			if(isFly)
			{
				if(Time.realtimeSinceStartup > lastMakeFlyTileTime + 0.3f)
				{
					MakeFlyLine();
					lastMakeFlyTileTime = Time.realtimeSinceStartup;
				}
			}
		}
	}

	//生成线条
	private void MakeFlyLine()
	{
		GameObject go = Instantiate(prefabFlyLine, Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.parent = transform;

		// Lines start above view at local y 1280 with random x in -300..300 and random width 0.5
		// to 1.0.
		float deferX = Random.Range(-300.0f, 300.0f);
		go.transform.localPosition = new Vector3(deferX, 1280, 0);

		float sacleX = Random.Range(0.5f, 1.0f);
		go.transform.localScale = new Vector3(sacleX, 1, 1);

		//运动中需要缩放
		iTween.MoveTo(go, iTween.Hash("y", -1280, "speed", GetSpeed() * 1.5f, "oncompletetarget", gameObject, "oncomplete", "FlyLineFlyOver", "oncompleteparams", go, "islocal", true));
	}

	public void FlyLineFlyOver(GameObject g)
	{
		Destroy(g);
	}

	//让鱼慢慢的出来
	public void PlayerComein()
	{
		// Places the player below view at y -900 and slides it up to its play height of -260 over
		// 3 s.
		objPlayerControl.transform.localPosition = new Vector3(0, -900, 0);
		iTween.MoveTo(objPlayerControl, iTween.Hash("y", -260, "time", 3, "islocal", true));
		objPlayerControl.GetComponent<SoundPlay>().PlaySound();
	}

	//开始游戏
	public void StartGame()
	{
		//检测有没有玩过引导
		if(!_PlayedGuide)
		{
			StartGuide();
			return;
		}
		_continueTimes = 0;

		_score = 0;
		_coin = 0;

		objPlayerControl.SetActive(true);
		_moveBg.StartMove(GetSpeed());
		objStoneLayer.SetActive(true);
		_gameStatus = GameStatus.Start;

		//显示UI
		_gameManager._UI.ShowCoinLabel();
		_gameManager._UI.ShowScoreLabel();
		_lblScore.text = "0";
		_playerControl.Reset();

		MoveStone(3, true);

		// Checked before _isGuide is cleared below: a run started from the guide skips this,
		// because StartGuide already brought the player in.
		if(!_isGuide)
		{
			PlayerComein();
		}

		_gameManager._UI.HideOverUI();
		//显示飞身
		_gameManager._UI.ShowFlyBtn();
		_isGuide = false;
		
		//加载广告
		if(interstitial != null)
		{
			// The previous interstitial is destroyed before a new one is requested for this run.
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		//不是飞行中
		isFly = false;
	}

	private InterstitialAd interstitial;

	//广告加载器
	private IEnumerator AdLoader()
	{
		// Shows the interstitial 1 s after game over only if it has finished loading by then;
		// otherwise nothing is shown.
		yield return new WaitForSeconds(1);
		if(interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	//飞行器，是否是大飞行器
	public void Fly(bool isBig)
	{
		// isFly and _flyFype are set before MoveStone and StartMove below, so both get speeds with
		// the flying multiplier.
		isFly = true;
		int addScore = 20;
		if(isBig)
		{
			objBigFly.SetActive(true);
			addScore = 50;
			_flyFype = FlyType.Big;
		}
		else
		{
			objSmallFly.SetActive(true);
			_flyFype = FlyType.Small;
		}
		objPlayerControl.SetActive(false);
		_leftSnow.PlayEnd();
		_rightSnow.PlayEnd();
		//停掉石头
		MoveStone(0.5f, false);
		//加速背景
		_moveBg.StartMove(GetSpeed());

		// With a score of 37 and a big flyer, the flight ends when AddScore reaches 87.
		flyTargetScore = _score + addScore;

		_gameManager._UI.ShowFlush();
	}

	//飞行器结束
	public void OverFly()
	{
		// Cleared first so the MoveStone and SpeedUpTo calls below get normal, unmultiplied
		// speeds.
		isFly = false;
		objBigFly.SetActive(false);
		objSmallFly.SetActive(false);
		objPlayerControl.SetActive(true);
		_playerControl.Reset();
		MoveStone(1.5f, false);
		_moveBg.SpeedUpTo(GetSpeed(), 1);

		//闪光
		_gameManager._UI.ShowFlush();
	}

	public void FlyTouchStone(GameObject g)
	{
		Stone stone = g.GetComponent<Stone>();
		stone.HideSprites();
	}

	#region 石头，背景控制

	//xx时间后开始运动、关键帧生成到不能生成为止。
	public void MoveStone(float delay, bool conitnue)
	{
		_stoneControl.StartMove(GetSpeed(), GetInterval(), GetLeftCount(), delay, conitnue);
	}

	//速度每10个加快
	public float GetSpeed()
	{
		// Score 45 gives speedCount 4 and speed 900 + 30 + 40 + 50 + 60 = 1080; score 130 uses the
		// whole table for 1650, and each further step adds 8, before any flying multiplier.
		int speedCount = _score/SpeedUpCount;
		
		//基础速度900，每10个按表累加，超出表后每次加8
		float targetDeferSpeed = 900.0f;
		int[] deferSpeeds = new int[13]{30, 40, 50, 60, 70, 80, 90, 80, 70, 60, 50, 40, 30};
		for(int i = 0; i < speedCount; i++)
		{
			if(i < deferSpeeds.Length)
			{
				targetDeferSpeed += deferSpeeds[i];
			}
			else
			{
				targetDeferSpeed += 8;
			}
		}

		if(isFly)
		{
			//飞行状态2s内，时间内可以穿过3个+n个石头的时间
			if(_flyFype == FlyType.Big)
			{
				targetDeferSpeed *= 4;
			}
			else if(_flyFype == FlyType.Small)
			{
				targetDeferSpeed *= 3;
			}
		}

		return targetDeferSpeed;
	}

	//这个间隔还是尽量不变了，不然生成石头啥的
	public int GetInterval(){
		// The interval rises from 900 to 1000 once the score reaches 100.
		if(_score >= 100)
		{
			return 1000;
		}
		else
		{
			return 900;
		}
	}

	//剩余数量
	public int GetLeftCount()
	{
		// Points left until the next step: score 23 gives 10 - 3 = 7, and score 30 gives 10, never
		// 0.
		return SpeedUpCount - _score%SpeedUpCount;
	}

	#endregion

	#region 游戏操作

	public void OverGame()
	{
		//已结过去，不需要再结束，不然背景停两次
		if(_gameStatus == GameStatus.Over)
		{
			return;
		}

		//暂停状态失败了
		if(_gameStatus == GameStatus.Pause)
		{
			_gameManager._UI.HidePauseUI();
		}
		int coin = _continueTimes;
		if(coin > 5)
		{
			coin = 5;
		}

		_gameStatus = GameStatus.Over;
		_moveBg.StopMove();
		_stoneControl.StopMove();
		_playerControl.StopMove();
		_leftSnow.PlayEnd();
		_rightSnow.PlayEnd();
		
		_gameManager.SaveCoin();

		//震动
		_playerControl.ShakeCamera();

		//界面上的参数
		StartCoroutine(DelayShowGameOverUI());

		//成就
		if(_score >= 80)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_1", 100, success => { });
			if(_score >= 120)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_2", 100, success => { });
				if(_score >= 160)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_3", 100, success => { });
					if(_score >= 200)
					{
						Social.ReportProgress("ACHIEVEMENT_ID_4", 100, success => { });
						if(_score >= 250)
						{
							Social.ReportProgress("ACHIEVEMENT_ID_5", 100, success => { });
						}
					}
				}
			}
		}

		//每3次显示广告
		if(overCount % 3 == 0)
		{
			StartCoroutine(AdLoader());
		}
		overCount++;

		FacebookSNS.Instance().PostScore(_score);
		_gameManager._UI.HideScoreLabel();

		Social.ReportScore(_score, "LEADERBOARD_ID", success => { });
	}

	private IEnumerator DelayShowGameOverUI()
	{
		yield return new WaitForSeconds(0.1f);
		// Shows the game-over screen with the current continue price from CountCoin.
		_gameManager._UI.ShowGameOverUI(CountCoin(), 15);
	}

	//继续游戏
	public bool ContinueGame()
	{
		// The price is taken before _continueTimes is incremented, so the first continue costs 50
		// and the second 100.
		int cost = CountCoin();

		// The run resumes only if CostCoin returns true; otherwise the status stays Over and
		// nothing else changes.
		bool isHaveEnoughCoin = _gameManager.CostCoin(cost);

		int coin = 0;
		if(isHaveEnoughCoin)
		{
			_continueTimes++;

			//统计才能
			coin = _continueTimes;

			_playerControl.Reset();

			objPlayerControl.transform.localPosition = new Vector3(0, -900, 0);
			// Same slide-in as PlayerComein, but without its sound; stones restart 1.5 s later.
			iTween.MoveTo(objPlayerControl, iTween.Hash("y", -260, "time", 3, "islocal", true));

			MoveStone(1.5f, true);
			_moveBg.StartMove(GetSpeed());
			_gameStatus = GameStatus.Start;
			
			_gameManager._soundPlayer.PlayContinue();

			//发送消费统计
			if(coin > 5)
			{
				coin = 5;
			}
			googleAnalytics.LogEvent("Spend Coin", "Pressed Go On", "GoOn", (long)cost);
		}
		return isHaveEnoughCoin;
	}

	public void PauseGame()
	{
		//这个需要先存储字段状态。不然继续时导致问题IsPaused
		_gameStatus = GameStatus.Pause;
		_moveBg.StopMove();
		_stoneControl.PauseMove();
		PauseCoins();
		_playerControl.PausePlayer();

	}
	
	public void ResumeGame()
	{
		// Only marks the status; movement, coins and the player restart in ResumeCompleteGame, and
		// scoring stays off until then.
		_gameStatus = GameStatus.Resume;
	}

	public void ResumeCompleteGame()
	{
		_gameStatus = GameStatus.Start;
		_moveBg.StartMove(GetSpeed());
		_stoneControl.ResumeMove();
		ResumeCoins();
		_playerControl.ResumePlayer();
	}

	#endregion

	/// <summary>
	/// 退出游戏，主界面显示退出
	/// </summary>
	public void QuitGame()
	{
		objPlayerControl.SetActive(false);
		objStoneLayer.SetActive(false);
		objGameUI.SetActive(false);

		bool newBestScore = false;
		if(_score > _bestScore)
		{
			_bestScore = _score;
			newBestScore = true;
		}
		////记录新的最高得分
		PlayerPrefs.SetInt(BestScoreKey, _bestScore);

		_gameManager._UI.ShowOverUI(newBestScore, _coin, _score, _bestScore);
	}

	#region 引导相关的

	/// <summary>
	/// 引导
	/// </summary>
	public void StartGuide()
	{
		objPlayerControl.SetActive(true);
		//镜像引导游戏模式
		_gameStatus = GameStatus.Start;
		_isGuide = true;
		_guideStep = 0;
		_score = 0;
		_guideTime = Time.realtimeSinceStartup;

		//bg , playerwall开始移动
		_moveBg.StartMove(GetSpeed());

		//显示文字引导
		objGuideLabel.SetActive(true);
		objGuideLabel.GetComponent<UILabel>().text = Localization.Get("GUIDE1");
		objGuideLeft.SetActive(true);

		//player 重置
		_playerControl.Reset();
		PlayerComein();

		//各种UI的消失 显示，记录时间
		_gameManager._UI.HideCoinLabel();
		_gameManager._UI.HideOverUI();
		_gameManager._UI.HideScoreLabel();
	}

	/// <summary>
	/// 玩家的行为换变化了，引导中检测
	/// </summary>
	public void ChangeMoveStatus(MoveStatus ms)
	{
		if(_isGuide)
		{
			if(ms != _playerControl.currentStatus)
			{
				if(_guideStep < 4)
				{//前面的引导，变向了重新计时
					_guideTime = Time.realtimeSinceStartup;
				}
			}
		}
	}

	#endregion

	//结算过程，分数增加
	public void AddScore()
	{
		// Points count only in Start, so any scoring call during Pause, Resume or Over is dropped.
		if(_gameStatus != GameStatus.Start)
		{
			return;
		}
		_score++;
		_lblScore.text = _score.ToString();

		//通过总的分数检测
		if(_score == flyTargetScore && isFly)
		{
			OverFly();
		}

		//每10个，生成需要的金币  金币只有game中来添加，其他的都是没用的了。。。总控制
		if(_score%SpeedUpCount == 0)
		{
			MakeCoin();
			//增加了速度
			float changeTime = 1.5f;
			if(isFly)
			{
				changeTime = 0.3f;
			}
			MoveStone(changeTime, false);
			_moveBg.SpeedUpTo(GetSpeed(), 1);
		}
	}

	//给玩家加金币
	public void AddCoin()
	{
		_coin++;
		_gameManager.AddCoin(false, 1);

	}

	//生成金币
	//这样设计咯，有个动画层，有个金币层，动画层走到金币层，走完玩家自己加一个金币，然后在金币层 1个
	//stone 层必须暂停。动画层的关系
	public void MakeCoin()
	{
		// The six coins are created once; later calls move the same six back to the top and
		// restart them, including any still falling.
		if(_coins.Count == 0)
		{
			for(int i = 0; i < 6; i++)
			{
				GameObject go = Instantiate(prefabCoin, Vector3.zero, Quaternion.identity) as GameObject;
				_coins.Add(go);
			}
		}

		for(int i = 0; i < 6; i++)
		{
			GameObject go = _coins[i];

			go.SetActive(true);
			go.transform.parent = objCoinLayer.transform;
			// Coins span local x -240 to 240 in steps of 96, starting at y 1000.
			go.transform.localPosition = new Vector3(-240+96 * i, 1000, 0);
			go.transform.localScale = new Vector3(1, 1, 1);

			Coin acoin = go.GetComponent<Coin>();
			//开始游动
			acoin.StartMove(GetSpeed());
		}
	}

	public void PauseCoins()
	{
		// Runs over every pooled coin, including inactive ones that were already collected.
		foreach(GameObject go in _coins)
		{
			Coin acoin = go.GetComponent<Coin>();
			acoin.PauseMove();
		}
	}

	public void ResumeCoins()
	{
		foreach(GameObject go in _coins)
		{
			Coin acoin = go.GetComponent<Coin>();
			acoin.ResumeMove();
		}
	}

	#region 统计信息

	//得出次数所需要的金币数
	public int CountCoin()
	{
		// The price doubles from 50 with each continue and is capped at 1000: 50, 100, 200, 400,
		// 800, then 1000 from the sixth continue on.
		int targetCost = Mathf.RoundToInt(Mathf.Pow(2, _continueTimes)) * 50;
		if(targetCost > 1000)
		{
			targetCost = 1000;
		}
		return targetCost;
	}

	#endregion
}
