/*
 * Runs the menus, result screens, pause and continue prompts, and shop of the game's interface,
 * using UI widgets (UILabel, UIPanel, UIButton) and iTween animations. Panels slide sideways by a
 * width derived from the screen, and fade or scale through iTween value tweens whose per-frame
 * callbacks set panel alpha or label text. Button clicks are forwarded to the GameManager found by
 * tag in Start. ChangeTapLayer controls which set of buttons takes taps by pointing the UI
 * camera's event mask at one layer, so most flows switch layers when an animation ends. Start must
 * run before the other methods, since it caches the manager, coin label and camera they use.
 */
using UnityEngine;
using GooglePlayGames;
using System.Collections;

public class UI : MonoBehaviour {
	/// <summary>
	/// Each member name must equal a Unity layer name, because ChangeTapLayer turns the value into
	/// a string and looks the layer up by that name.
	/// </summary>
	public enum TapLayer {
		Nothing,
		Default,
		Start,
		Setting,
		Shop,
		GameOver
	};

	public GameObject GameFont;
	public GameObject NumFont;

	public GameObject objLogo;
	public GameObject objControlUI;
	public GameObject objStartUI;
	public GameObject objSettingUI;
	public GameObject objStartFreeBtn;
	public GameObject objCoinLabel;
	public GameObject objCoinSprite;

	public GameObject objScoreLabel;
	public GameObject objScoreSprite;
	public GameObject objScore;

	public GameObject objBtnMusic;
	public GameObject objBtnEffect;

	public GameObject objGameOverUI;
	public GameObject objGameOverCoin;
	public GameObject objGameOverTime;
	public GameObject objGameOverGiveUp;
	public GameObject objGameOverGiveUpBtn;
	public GameObject objGameOverFreeBtn;

	public GameObject objOverUI;
	public GameObject objOverTitle;
	public GameObject objOverCoin;
	public GameObject objOverScore;
	public GameObject objOverBest;
	public GameObject objOverBestScore;
	public GameObject objOverShare;

	public GameObject objShopUI;
	public GameObject objShopFreeBtn;
	public GameObject objNotShopUI;

	public GameObject objPauseBtn;
	public GameObject objPauseResumeBtn;
	public GameObject objPauseLabel;

	public GameObject objFly;
	public GameObject objFlush;
	public GameObject objTip;

	[HideInInspector]
	public UILabel _lblCoin;
	private GameManager _gameManager;
	private UICamera _camera;
	
	//介面移動寬度
	private int moveWidth = 720;

	
	private void Start()
	{
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		// The music and effect icons are set right after the manager lookup because both read its
		// sound flags.
		ChangeMusicSprite();
		ChangeEffectSprite();

		// moveWidth grows to the screen width when that is larger, then gains 130 so panels parked
		// at plus or minus moveWidth sit off screen. For example, a 1080-pixel screen gives 1210,
		// and a 480-pixel screen keeps 720 and gives 850.
		if(Screen.width > moveWidth)
		{
			moveWidth = Screen.width;
		}
		moveWidth = moveWidth + 130;

		objSettingUI.transform.localPosition = new Vector3(moveWidth,0,0);
		objShopUI.transform.localPosition = new Vector3(-moveWidth,0,0);

		// The coin label and the camera must be cached before ChangeTapLayer and ShowCoinLabel
		// below, which dereference them.
		_lblCoin = objCoinLabel.GetComponent<UILabel> ();
		_camera = Camera.main.GetComponent<UICamera>();
		ChangeTapLayer(TapLayer.Start);

		ShowCoinLabel();
		ShowScoreLabel();
	}



	public void ShowCoinLabel()
	{
		objCoinLabel.SetActive(true);
		objCoinSprite.SetActive(true);
		UpdateCoinLabel(_gameManager.totalCoin,_gameManager.totalCoin);
	}

	public void HideCoinLabel()
	{
		objCoinLabel.SetActive(false);
		objCoinSprite.SetActive(false);
	}

	public void ShowScoreLabel()
	{
		objScoreLabel.SetActive(true);
		objScoreSprite.SetActive(true);

		// The best score is read from BestScoreKey; GetInt returns 0 when that key was never
		// saved.
		GameObject bestText = GameObject.FindGameObjectWithTag("BestScoreText");
		UILabel bestLabel = bestText.GetComponent<UILabel>();
		bestLabel.text = PlayerPrefs.GetInt("BestScoreKey").ToString();
	}
	
	public void HideScoreLabel()
	{
		objScoreLabel.SetActive(false);
		objScoreSprite.SetActive(false);
	}

	public void ShowScore()
	{
		objScore.SetActive(true);
	}

	public void HideScore()
	{
		objScore.SetActive(false);
	}


	/// <summary>
	/// Without animation the label jumps straight to the target. With it, iTween counts linearly
	/// from one value to the other over one second and calls UpdateCoin on this object each frame;
	/// UpdateCoin rounds the float to an int.
	/// </summary>
	public void UpdateCoinLabel(int from, int to, bool animation = false)
	{
		if(!animation)
		{
			_lblCoin.text = to.ToString();
		}
		else
		{
			iTween.ValueTo(gameObject,iTween.Hash("from",from,"to",to,"time",1,"easetype","linear","onupdate","UpdateCoin"));
		}
	}

	public void UpdateCoin(float c)
	{
		_lblCoin.text = Mathf.RoundToInt(c).ToString();
	}


	public void ShowOverUI(bool newrec,int coin, int score, int bestScore)
	{
		objOverUI.SetActive(true);
		// The panel is snapped to x=0 first, since the settings flow may have slid it to minus
		// moveWidth.
		iTween.MoveTo(objOverUI,iTween.Hash("x",0,"time",0.01f,"islocal",true));
		objOverUI.GetComponent<UIPanel>().alpha = 0;
		objOverCoin.GetComponent<UILabel>().text = "0";
		objOverScore.GetComponent<UILabel>().text = score.ToString();
		objOverShare.GetComponent<UIPanel>().alpha = 0;

		if(newrec)
		{
			objOverBestScore.SetActive(false);
			objOverBest.SetActive(false);
			objOverTitle.GetComponent<UILabel>().text = Localization.Get("NEWRECORD");
		}
		else
		{
			objOverTitle.GetComponent<UILabel>().text = Localization.Get("SCORE");
			objOverBestScore.SetActive(true);
			objOverBest.SetActive(true);
			objOverBestScore.GetComponent<UILabel>().text = bestScore.ToString();
		}
	
		// The coin-count speed rises with the coin total. For example, 250 coins is over 100 but
		// not over 300, so speed is 50; 10 coins or fewer keep the default 5.
		int speed = 5;
		if(coin > 300)
		{
			speed = 100;
		}
		else if(coin > 100)
		{
			speed = 50;
		}
		else if(coin > 50)
		{
			speed = 30;
		}
		else if(coin > 20)
		{
			speed = 20;
		}
		else if(coin > 10)
		{
			speed = 10;
		}

		// This tween runs on objOverUI, but onupdatetarget sends its callbacks here, so
		// ShowOverUIUpdate sets the panel alpha. The coin count starts after 0.6 s and ends in
		// OverAddCoinComplete.
		iTween.ValueTo(objOverUI,iTween.Hash("from",0,"to",1,"time",0.6f,"easetype","linear","delay",0.2f,"onupdate","ShowOverUIUpdate","onupdatetarget",gameObject));
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",coin,"speed",speed,"easetype","linear","onupdate","OverAddCoinUpdate","oncomplete","OverAddCoinComplete","delay",0.6f));

		// The coin sound starts only when there is something to count, and OverAddCoinComplete
		// stops it.
		if(coin > 0)
		{
			_gameManager._soundPlayer.PlayOverAddCoin();
		}
	}

	public void ShowOverUIUpdate(float f)
	{
		objOverUI.GetComponent<UIPanel>().alpha = f;
	}

	public void OverAddCoinUpdate(float c)
	{
		objOverCoin.GetComponent<UILabel>().text = Mathf.RoundToInt(c).ToString();
	}
	
	/// <summary>
	/// After the coin count, the control panel and share panel fade in over 0.5 s. Only the control
	/// fade's completion switches taps back to the Start layer, so the buttons stay inert until
	/// then.
	/// </summary>
	public void OverAddCoinComplete()
	{
		_gameManager._soundPlayer.PlayerStop();

		objControlUI.SetActive(true);
		iTween.MoveTo(objControlUI,iTween.Hash("x",0,"time",0.01f,"islocal",true));
		objControlUI.GetComponent<UIPanel>().alpha = 0;

		iTween.ValueTo(objControlUI,iTween.Hash("from",0,"to",1,"easetype","linear","time",0.5f,"onupdate","ShowOverUIUpdate2","onupdatetarget",gameObject,"oncomplete","ShowOverUIComplete","oncompletetarget",gameObject));
		iTween.ValueTo(objOverShare,iTween.Hash("from",0,"to",1,"easetype","linear","time",0.5f,"onupdate","ShowOverUIUpdate3","onupdatetarget",gameObject));

	}

	public void ShowOverUIUpdate2(float f)
	{
		objControlUI.GetComponent<UIPanel>().alpha = f;
	}

	public void ShowOverUIUpdate3(float f)
	{
		objOverShare.GetComponent<UIPanel>().alpha = f;
	}

	public void ShowOverUIComplete()
	{
		ChangeTapLayer(TapLayer.Start);
	}

	public void HideOverUI()
	{
		objOverUI.SetActive(false);
	}


	// 顯示 GameOverUI
	public void ShowGameOverUI(int coin, int time = 15)
	{
		// The panel pops in from zero scale after 0.5 s. The give-up button scales in after 0.8 s
		// and is enabled only when that tween ends. After 1 s the countdown starts, and when it
		// runs out it calls BtnGiveUpClick as if the player gave up.
		objGameOverUI.SetActive(true);
		objGameOverUI.transform.localScale = Vector3.zero;
		objGameOverUI.GetComponent<UIPanel>().alpha = 1;

		objGameOverTime.SetActive(true);
		objGameOverTime.GetComponent<UILabel>().text = time.ToString();
		string show = coin.ToString();
		objGameOverCoin.GetComponent<UILabel>().text = show;

		objGameOverGiveUp.transform.localScale = Vector3.zero;
		objGameOverGiveUpBtn.GetComponent<UIButton>().enabled = false;
		
		iTween.ScaleTo(objGameOverUI,iTween.Hash("scale",Vector3.one,"time",0.5f,"delay",0.5f,"oncomplete","ShowGameOverUIComplete","oncompletetarget",gameObject));
		
		iTween.ScaleTo(objGameOverGiveUp,iTween.Hash("scale",Vector3.one,"time",0.4f,"delay",0.8f,"oncomplete","GiveUpBtnShowComplete","oncompletetarget",gameObject,"easetype","linear"));
		
		// The countdown runs from time+0.4 down to 0 over time seconds. With the default 15, the
		// label holds 15 while the value falls from 15.4 to 14.5.
		iTween.ValueTo(objGameOverTime,iTween.Hash("from",time+0.4f,"to",0,"time",time,"easetype","linear","onupdate","TimeUpdate","onupdatetarget",gameObject,"oncomplete","BtnGiveUpClick","oncompletetarget",gameObject,"delay",1));
	}

	public void ShowGameOverUIComplete()
	{
		ChangeTapLayer(TapLayer.GameOver);
	}

	public void GiveUpBtnShowComplete()
	{
		objGameOverGiveUpBtn.GetComponent<UIButton>().enabled = true;
	}

	public void HideGameOverUI()
	{
		objGameOverUI.SetActive(false);
	}

	/// <summary>
	/// A tick plays only when the rounded value differs from the label, giving one tick per
	/// displayed second rather than one per frame.
	/// </summary>
	public void TimeUpdate(float t)
	{
		string show = Mathf.RoundToInt(t).ToString();
		UILabel tmpLabel = objGameOverTime.GetComponent<UILabel>();
		if(show != tmpLabel.text)
		{
			_gameManager._soundPlayer.PlayCountDown();
		}
		tmpLabel.text = show;
	}
	
	/// <summary>
	/// Stopping tweens on the timer cancels the countdown, so a manual give-up is not followed by a
	/// second call from its completion. The button is then disabled, and the panel fades over 0.2 s
	/// before HideGameOverUIFinish quits the game.
	/// </summary>
	public void BtnGiveUpClick()
	{
		iTween.Stop(objGameOverTime);
		objGameOverGiveUpBtn.GetComponent<UIButton>().enabled = false;
		iTween.ValueTo(objGameOverUI,iTween.Hash("from",1,"to",0,"time",0.2f,"oncomplete","HideGameOverUIFinish","oncompletetarget",gameObject,"onupdate","HideGameOverUpdate","onupdatetarget",gameObject));
	}

	public void HideGameOverUpdate(float f)
	{
		objGameOverUI.GetComponent<UIPanel>().alpha = f;
	}

	public void HideGameOverUIFinish()
	{
		_gameManager._game.QuitGame();
		objGameOverUI.SetActive(false);
	}

	/// <summary>
	/// The countdown is stopped first so it cannot quit the game while the player decides. If
	/// ContinueGame fails, the timer is hidden and the player is offered, in this order, the
	/// free-coin rating alert, the free-coin share alert, or the shop. On success the prompt closes
	/// and taps go to the Default layer.
	/// </summary>
	public void BtnContinueClick()
	{
		iTween.Stop(objGameOverTime);
		bool success = _gameManager._game.ContinueGame();
		if(!success)
		{
			// 沒法復活
			objGameOverTime.SetActive(false);
			if(_gameManager.CheckFreeRate())
			{
				ShowAlert(Localization.Get("FREECOIN"),Localization.Get("FREERATE"),"FreeRate",Localization.Get("OK"),Localization.Get("CANCEL"));
			}
			else if(_gameManager.CheckFreeShare())
			{
				ShowAlert(Localization.Get("FREECOIN"),Localization.Get("FREESHARE"),"FreeShare",Localization.Get("OK"),Localization.Get("CANCEL"));
			}
			else
			{
				BtnShowShopClick();
			}
		}
		else
		{
			// 可以復活
			ChangeTapLayer(TapLayer.Default);
			objGameOverUI.SetActive(false);
		}
	}

	/// <summary>
	/// Fades the control panel out over 0.3 s, and the result panel too if it is open, through
	/// PlayStartAnimation. The game starts only in PlayStartAnimationFinish, which restores alpha
	/// to 1 after deactivating the panel so it is opaque when shown again.
	/// </summary>
	public void BtnPlayClick()
	{
		iTween.ValueTo(objControlUI,iTween.Hash("from",1,"to",0,"time",0.3f,"easetype","easeOutCubic","onupdate","PlayStartAnimation","onupdatetarget",gameObject,"oncomplete","PlayStartAnimationFinish","oncompletetarget",gameObject));
		ChangeTapLayer(TapLayer.Default);
	}

	public void PlayStartAnimation(float f)
	{
		objControlUI.GetComponent<UIPanel>().alpha = f;
		if(objOverUI.activeSelf)
		{
			objOverUI.GetComponent<UIPanel>().alpha = f;
		}
	}

	public void PlayStartAnimationFinish()
	{
		objLogo.SetActive(false);
		objControlUI.SetActive(false);
		_gameManager.StartGame();
		objControlUI.GetComponent<UIPanel>().alpha = 1;
	}

	public void BtnSettingClick()
	{
		// The control panel, and the result panel if shown, slide to minus moveWidth over 1.5 s.
		// BtnBackClick moves them back, and HideSettingUI then deactivates the settings panel.
		iTween.MoveTo(objControlUI,iTween.Hash("x",-moveWidth,"time",1.5f,"islocal",true));
		objSettingUI.SetActive(true);
		if(objOverUI.activeSelf)
		{
			iTween.MoveTo(objOverUI,iTween.Hash("x",-moveWidth,"time",1.5f,"islocal",true));
		}
		ChangeTapLayer(TapLayer.Setting);
	}

	public void BtnLeaderClick()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
	}

	public void BtnAchiClick()
	{
		Social.ShowAchievementsUI();
	}

	public void BtnShowShopClick()
	{
		// The shop panel, parked at minus moveWidth in Start, slides to 0 while objNotShopUI
		// slides to plus moveWidth. BtnHideShopClick reverses both moves.
		objShopUI.SetActive(true);

		iTween.MoveTo(objShopUI,iTween.Hash("x",0,"time",1.5f,"islocal",true));
		iTween.MoveTo(objNotShopUI,iTween.Hash("x",moveWidth,"time",1.5f,"islocal",true));

		ShowCoinLabel();
		ChangeTapLayer(TapLayer.Shop);
	}

	public void BtnHideShopClick()
	{
		iTween.MoveTo(objShopUI,iTween.Hash("x",-moveWidth,"time",1.5f,"islocal",true,"oncomplete","HideShopUI","oncompletetarget",gameObject));
		iTween.MoveTo(objNotShopUI,iTween.Hash("x",0,"time",1.5f,"islocal",true));
	}

	public void HideShopUI()
	{
		objShopUI.SetActive(false);
		// When the shop was opened from the continue prompt, that prompt is still active, so taps
		// return to the GameOver layer instead of Start.
		if(objGameOverUI.activeSelf)
		{
			ChangeTapLayer(TapLayer.GameOver);
		}
		else
		{
			ChangeTapLayer(TapLayer.Start);
		}
	}

	public void BtnBackClick()
	{
		iTween.MoveTo(objControlUI,iTween.Hash("x",0,"time",1,"islocal",true,"oncomplete","HideSettingUI","oncompletetarget",gameObject));

		if(objOverUI.activeSelf)
		{
			iTween.MoveTo(objOverUI,iTween.Hash("x",0,"time",1,"islocal",true));
		}
	}

	public void HideSettingUI()
	{
		objSettingUI.SetActive(false);
		ChangeTapLayer(TapLayer.Start);
	}


	public void BtnEffectClick()
	{
		_gameManager.ChangeEffectStatus();
		ChangeEffectSprite();
	}

	public void BtnMusicClick()
	{
		_gameManager.ChangeMusicStatus();
		ChangeMusicSprite();
	}

	public void ChangeMusicSprite()
	{
		// Both the sprite and the button's normalSprite get the name, so the button keeps the new
		// icon when its state changes. The flag is read after the manager has toggled it in
		// BtnMusicClick.
		UISprite tmpSprite = objBtnMusic.GetComponent<UISprite>();
		UIButton tmpButton = objBtnMusic.GetComponent<UIButton>();
		
		string name = "musicon";
		if(!_gameManager._musicOn)
		{
			name = "musicoff";
		}
		tmpSprite.spriteName = name;
		tmpButton.normalSprite = name;
	}

	public void ChangeEffectSprite()
	{
		UISprite tmpSprite = objBtnEffect.GetComponent<UISprite>();
		UIButton tmpButton = objBtnEffect.GetComponent<UIButton>();
		
		string name = "soundon";
		if(!_gameManager._effectOn )
		{
			name = "soundoff";
		}
		tmpSprite.spriteName = name;
		tmpButton.normalSprite = name;
	}

	public void BtnGuideClick()
	{
		// Unlike BtnPlayClick, this tween runs on this object, so PlayStartAnimation and
		// PlayGuideAnimationFinish are found here without a target. The finish step also snaps the
		// panels back to the origin before starting the guide.
		iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"time",0.3f,"easetype","easeOutCubic","onupdate","PlayStartAnimation","oncomplete","PlayGuideAnimationFinish"));
		ChangeTapLayer(TapLayer.Default);
	}

	public void PlayGuideAnimationFinish()
	{		
		objLogo.SetActive(false);
		objControlUI.transform.localPosition = Vector3.zero;
		
		if(objOverUI.activeSelf)
		{
			objOverUI.transform.localPosition = Vector3.zero;
		}
		objControlUI.SetActive(false);
		
		_gameManager.StartGuide();
	}

	public void BtnPauseClick()
	{
		// Pause works only while playing (Start) or resuming, and never during the guide.
		if(_gameManager._game._gameStatus == GameStatus.Start || _gameManager._game._gameStatus == GameStatus.Resume)
		{
			if(!_gameManager._game._isGuide)
			{
				objPauseBtn.SetActive(false);
				objPauseResumeBtn.SetActive(true);
				objPauseLabel.SetActive(true);
				objPauseLabel.GetComponent<UILabel>().text = Localization.Get("PAUSE");

				// Stopping tweens on the label cancels a resume countdown that is still running,
				// so pausing during it keeps ResumeComplete from firing.
				iTween.Stop(objPauseLabel);
				_gameManager._game.PauseGame();
			}
		}
	}

	public void BtnResumeClick()
	{
		objPauseResumeBtn.SetActive(false);
		// Counts from 3.5 down to 0 over 3 s on the pause label. ResumeComplete then restores the
		// pause button and tells the game the resume has finished.
		iTween.ValueTo(objPauseLabel,iTween.Hash("from",3.5f,"to",0,"time",3,"onupdate","ResumeUpdate","onupdatetarget",gameObject,"oncomplete","ResumeComplete","oncompletetarget",gameObject,"easetype","linear"));

		_gameManager._game.ResumeGame();
	}

	public void ResumeUpdate(float f)
	{
		// The label still reads the localized pause text when the countdown starts, so the first
		// update always replaces it and ticks.
		string show = Mathf.RoundToInt(f).ToString();
		UILabel label = objPauseLabel.GetComponent<UILabel>();
		if(show != label.text)
		{
			label.text = show;
			_gameManager._soundPlayer.PlayCountDown();
		}
	}

	public void ResumeComplete()
	{
		HidePauseUI();
		_gameManager._game.ResumeCompleteGame();
	}

	public void HidePauseUI()
	{
		objPauseBtn.SetActive(true);
		objPauseResumeBtn.SetActive(false);
		objPauseLabel.SetActive(false);
	}

	public void BtnShopCell1Click()
	{
		// Each shop cell asks GoogleIAB to buy its own product id; no coins are added in this
		// class.
		GoogleIAB.Instance().Purchase("com.pelrivan.coconut.six");
	}
	
	public void BtnShopCell2Click()
	{
		GoogleIAB.Instance().Purchase("com.pelrivan.coconut.fifteen");
	}
	
	public void BtnShopCell3Click()
	{
		GoogleIAB.Instance().Purchase("com.pelrivan.coconut.fifty");
	}
	
	public void BtnFreeClick()
	{
	}
	
	void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
	{
		// Builds a feed-dialog address by appending each argument as an escaped query parameter,
		// then opens it with Application.OpenURL.
		Application.OpenURL(FACEBOOK_URL + 
		                    "?app_id=" + FACEBOOK_APP_ID + 
		                    "&link=" + WWW.EscapeURL(linkParameter) +
		                    "&name=" + WWW.EscapeURL(nameParameter) + 
		                    "&caption=" + WWW.EscapeURL(captionParameter) + 
		                    "&description=" + WWW.EscapeURL(descriptionParameter) +
		                    "&picture=" + WWW.EscapeURL(pictureParameter) + 
		                    "&redirect_uri=" + WWW.EscapeURL(redirectParameter));
	}
	
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	public void BtnFacebookClick()
	{
		ShareToFacebook("https://play.google.com/store/apps/details?id=com.pelrivan.coconut","I'm playing Coconut Survivor!","My High Score is : " + PlayerPrefs.GetInt("BestScoreKey").ToString(),"Try and Beat Me !","http://images.example/pudding/ic_512x512.png","http://www.facebook.com/");
	}

	public void BtnGameOverFreeClick()
	{
		// The countdown is stopped so the continue prompt stays open while the free-coin action
		// runs.
		iTween.Stop(objGameOverTime);
		BtnFreeClick();
	}

	public void BtnLeftShareClick()
	{
	}
	
	public void BtnRightShareClick()
	{
	}
	
	
	public void ChangeTapLayer(TapLayer l)
	{
		// Replaces the whole event mask with the single bit of the matching layer, so only that
		// layer receives taps. For example, if Shop were layer 9, the mask becomes 512.
		_camera.eventReceiverMask = 1 << LayerMask.NameToLayer(l.ToString());
	}

	public void AlertOk(string mid)
	{
		// FreeRate is the id that BtnContinueClick passes to ShowAlert for the rating offer. The
		// reward is granted one second later by DelayAddFreeRateCoin, which adds 100 coins, plays
		// the buy sound and saves.
		if(mid == "FreeRate")
		{
			_gameManager.RateGame();
			_gameManager.FreeRate();
			StartCoroutine(DelayAddFreeRateCoin());
		}
		else if(mid == "FreeShare")
		{
		}
	}

	public void AlertCancle(string mid)
	{

	}

	public static void ShowAlert(string title, string msg, string mid, string ok, string cancle)
	{
		// Calls showAlert on the current Android activity through AndroidJavaClass, so it depends
		// on the Android player.
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("showAlert", title, msg, mid, ok, cancle);
	}
	
	IEnumerator DelayAddFreeRateCoin()
	{
		yield return new WaitForSeconds(1);
		_gameManager.AddCoin(true,100);
		_gameManager._soundPlayer.PlayBuyCoin();
		_gameManager.SaveCoin();
	}

	public void ShowFlyBtn()
	{
		// The fly choice stays up for 3 s. HideFly runs when the player picks small or big, and
		// again when this timer ends; each time it shows the game UI and hides the score label.
		objFly.SetActive(true);
		StartCoroutine(DealyHideFly());
	}

	IEnumerator DealyHideFly()
	{
		yield return new WaitForSeconds(3);
		HideFly();
	}

	public void HideFly()
	{
		objFly.SetActive(false);
		_gameManager._game.objGameUI.SetActive(true);
		_gameManager._UI.HideScoreLabel();
	}

	public void BtnSmallFlyClick()
	{
		HideFly();
		_gameManager._soundPlayer.PlayBtnClick();
		_gameManager.SmallFly();
	}

	public void BtnBigFlyClick()
	{
		HideFly();
		_gameManager._soundPlayer.PlayBtnClick();
		_gameManager.BigFly();
	}

	public void ShowFlush()
	{
		objFlush.SetActive(true);
		TweenAlpha t = objFlush.GetComponent<TweenAlpha>();
		// Rewinding the TweenAlpha before playing restarts the flash from its first frame on every
		// call, even if one is already running. FlushFinish deactivates the object again.
		t.ResetToBeginning();
		t.Play();
	}

	public void FlushFinish()
	{
		objFlush.SetActive(false);
	}

	public void ShowTip(string key)
	{
		objTip.SetActive(true);
		// The tip text is looked up by localization key before the fade restarts from the
		// beginning. TipFinish deactivates the tip again.
		objTip.GetComponent<UILabel>().text = Localization.Get(key);
		TweenAlpha t = objTip.GetComponent<TweenAlpha>();
		t.ResetToBeginning();
		t.Play();
	}

	public void TipFinish()
	{
		objTip.SetActive(false);
	}
}
