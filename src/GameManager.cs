/*
 * Acts as the hub that other scene objects find by the GameManager tag. Awake reads the music and
 * effect switches, the coin balance and the best score from PlayerPrefs. Start then resolves the
 * player, game, UI and sound components that later calls rely on, so coin and input methods must
 * not run before Start. The balance lives in totalCoin: AddCoin and CostCoin change it and refresh
 * the UI label, and SaveCoin writes it back as an encrypted "deviceId,amount" string.
 */
using UnityEngine;
using System;
/// <summary>
/// 游戏流程控制器:第0流程-主界面 第1流程-进入游戏界面 第2流程-游戏界面  第3流程-游戏中止界面 第4流程-游戏结束界面
/// </summary>
public class GameManager : MonoBehaviour {
	[HideInInspector]
	public static int VersionCode = 3;
	/// <summary>
	/// PlayerPrefs key for the encrypted coin record, written by checkFirstTime and SaveCoin and
	/// read by LoadCoin.
	/// </summary>
	public static string CoinKey = "CoinKey";
	/// <summary>
	/// Encryption and decryption both use this value, so changing it leaves earlier saved coin
	/// records unreadable to LoadCoin.
	/// </summary>
	private static string EnKey = "ba3"+">zd["+"m"; //用来加密的字符串
	private static string MusicOnKey = "MusicOnKey";
	private static string EffectOnKey = "EffectOnKey";
	
	private int firstTime;
	public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// Time of the last Escape press in milliseconds, compared in Update against a 2000 ms window.
	/// </summary>
	private float back_pressed;
	public GameObject objPlayer;
	public GameObject objGame;
	public GameObject objUI;
	[HideInInspector]
	public PlayerControl 	_playerControl;
	[HideInInspector]
	public Game 			_game;
	[HideInInspector]
	public UI				_UI;
	[HideInInspector]
	public int 				totalCoin;
	[HideInInspector]
	public bool				_musicOn = true ;
	[HideInInspector]
	public bool				_effectOn = true;
	[HideInInspector]
	public string UserId;
	[HideInInspector]
	public SoundPlayer _soundPlayer;


	void Awake(){

		// Read first because checkFirstTime and LoadCoin both tie the coin record to this device
		// id.
		UserId = SystemInfo.deviceUniqueIdentifier;
		// A missing key returns an empty string, which is not "false", so music and effects
		// default to on.
		if(PlayerPrefs.GetString(MusicOnKey)=="false"){
			_musicOn = false;
		}
		
		if(PlayerPrefs.GetString(EffectOnKey)=="false"){
			_effectOn = false;
		}
		// Seeding must come before LoadCoin: on first launch it writes a 500-coin record, so
		// LoadCoin then finds a balance of 500.
		checkFirstTime();
		LoadCoin();
		// GetInt returns 0 when no best score was saved yet.
		GameObject.FindGameObjectWithTag("BestScoreText").GetComponent<UILabel>().text = PlayerPrefs.GetInt("BestScoreKey").ToString();

		if (Application.systemLanguage == SystemLanguage.Turkish) {
			Localization.language = "Turkish";
		}else{
			Localization.language = "English";
		}
		// Stored in milliseconds, 2000 ms back, so the first Escape after launch only shows the toast.
		back_pressed = Time.time*1000 - 2000;

		FacebookSNS.Instance().Login();
		googlePlayGames();
	}

	/// <summary>
	/// firstTime is 0 when the key is missing. The flag is then set to 1, so later launches skip
	/// the seeding and keep the saved balance.
	/// </summary>
	private void checkFirstTime(){
		firstTime = PlayerPrefs.GetInt("firstTime");
		if(firstTime == 0){
			string temp = UserId + "," + 500;//500
			string te = StringEncryption.EncryptDES(temp, EnKey);
			PlayerPrefs.SetString(CoinKey,te);
			PlayerPrefs.SetInt ("firstTime", 1);
		}
	}

	/// <summary>
	/// Builds a default configuration, activates Play Games as the Social platform and starts
	/// sign-in, ignoring the result.
	/// </summary>
	private void googlePlayGames(){
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
			.Build();

		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
		});
	}

	private void RequestBanner()
	{
		string adUnitId = "YOUR_AD_UNIT_ID";
		GoogleMobileAds.Api.BannerView bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			
			// Example: a press at 10 s stores 10000; a second press at 11.5 s gives 12000 > 11500
			// and quits. A press at 12.5 s instead shows the toast again and restarts the window.
			if(back_pressed + 2000 > (Time.time*1000)) {
				Application.Quit();
			} else {
				UnityAndroidExtras.instance.makeToast("Press once again to exit!",1);
				back_pressed = Time.time*1000;
			}
		}
	}
	
	
	


	/// <summary>
	/// Plays this object's AudioSource and saves the choice, so the next Awake restores it.
	/// </summary>
	public void PlayMusic(){

		AudioSource audio = GetComponent<AudioSource>();
		audio.Play();
		PlayerPrefs.SetString(MusicOnKey,"true");
		_musicOn = true;
	}
	public void TurnOffMusic(){

		
		AudioSource audio = GetComponent<AudioSource>();
		audio.Stop();
		PlayerPrefs.SetString(MusicOnKey,"false");
		_musicOn = false;
	}
	public bool ChangeMusicStatus(){
		if(_musicOn){
			TurnOffMusic();
		}else{
			PlayMusic();
		}
		return _musicOn;
	}

	//声音开关
	public void PlayEffect(){
		PlayerPrefs.SetString(EffectOnKey,"true");
		Debug.Log("PlayEffect");
		_effectOn = true;
	}
	public void TurnOffEffect(){
		
		
		PlayerPrefs.SetString(EffectOnKey,"false");
		Debug.Log("TurnOffEffect");
		_effectOn = false;
	}
	/// <summary>
	/// Only the flag changes here. SoundPlay and SoundPlayer check _effectOn before each Play, so
	/// turning effects off blocks new sounds but does not stop one already playing.
	/// </summary>
	public bool ChangeEffectStatus(){
		if(_effectOn){
			TurnOffEffect();
		}else{
			PlayEffect();
		}
		return _effectOn;
	}
	/// <summary>
	/// Decrypts the record and splits it on the comma. For "&lt;id&gt;,740", totalCoin becomes 740
	/// only if the id matches this device. An empty record or a foreign id leaves totalCoin
	/// unchanged.
	/// </summary>
	public void LoadCoin(){
		string te = PlayerPrefs.GetString(CoinKey);
		if(te.Length>0){
			string temp = StringEncryption.DecryptDES(te,EnKey);
			string[] args = temp.Split(',');
			string UId = args[0];
			if(UId == UserId){//幣收在本机
				totalCoin = int.Parse(args[1]);
			}
		}
	}

	
	//存储币信息
	public void SaveCoin(){
		// Uses the format LoadCoin expects. Changes made by AddCoin or CostCoin stay in memory
		// until this runs.
		string temp = UserId + "," + totalCoin;
		string te = StringEncryption.EncryptDES(temp, EnKey);
		PlayerPrefs.SetString(CoinKey,te);
	}
	
	//加币
	public void AddCoin(bool animation = false,int c=1){
		// The label gets the old and new totals before totalCoin changes, so it can animate
		// between them. Nothing is saved here.
		_UI.UpdateCoinLabel(totalCoin,totalCoin+c,animation);
		totalCoin += c;
	}
	
	//买币
	public void BuyCoin(int coin,int price=0){
		if(coin <= 0){ //未购买
			return;
		}
		// A purchase credits the coins, plays the buy sound and saves immediately.
		AddCoin(true,coin);
		_soundPlayer.PlayBuyCoin();
		SaveCoin();
	}
	
	
	//消费币
	//false 币不足 true 可以消费
	public bool CostCoin(int c){
		// Negative costs are refused, so they cannot raise the balance.
		if(c < 0){
			return false;
		}
		// Example: with 30 coins, a cost of 20 leaves 10 and returns true, while a cost of 50
		// returns false and keeps 30. The new balance is not saved here.
		if(c <= totalCoin){
			_UI.UpdateCoinLabel(totalCoin,totalCoin-c,false);
			totalCoin-=c;
			return true;
		}else{
			return false;
		}
	}

	//点击小蝙蝠 飞行
	public void SmallFly(){
		// On failure the UI shows the tip under the COINNOTENOUGH key; the cost is also sent as
		// the analytics event value.
		if(CostCoin(20)){
			googleAnalytics.LogEvent ("Spend Coin", "Pressed Small Fly", "SmallFly", 20);
			_game.Fly(false);
		}else{
			_UI.ShowTip("COINNOTENOUGH");
		}
	}
	public void BigFly(){

		if(CostCoin(50)){
			googleAnalytics.LogEvent ("Spend Coin", "Pressed Big Fly", "BigFly", 50);
			_game.Fly(true);
		}else{
			_UI.ShowTip("COINNOTENOUGH");
		}
	}


	
	
	/// <summary>
	/// Resolves the components used by the input, coin and pause code, then applies the saved music
	/// setting to the AudioSource.
	/// </summary>
	void Start () {
		_playerControl = objPlayer.GetComponent<PlayerControl>();
		_game = objGame.GetComponent<Game>();
		_UI = objUI.GetComponent<UI>();
		_soundPlayer = GameObject.FindGameObjectWithTag("SoundPlayer").GetComponent<SoundPlayer>();
		if(_musicOn){
			PlayMusic();
		}
		else{
			TurnOffMusic();
		}
	}
	
	/// <summary>
	/// When the app goes to the background, the pause button handler runs so the game is paused on
	/// return.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			_UI.BtnPauseClick();
		}
	}
	
	void OnApplicationQuit(){
		
	}
	
	/// <summary>
	/// Starts at -2 so the first check sees more than 2 seconds elapsed and only records the time.
	/// </summary>
	private float lastTime = -2f;

	/// <summary>
	/// On Android, releasing Escape during play pauses the game. On the Over screen it quits only
	/// if released again within 2 real-time seconds of the previous release.
	/// </summary>
	void FixedUpdate(){
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyUp(KeyCode.Escape)){
				
				if(_game._gameStatus == GameStatus.Over){
					if(Time.realtimeSinceStartup - lastTime > 2f){
						lastTime = Time.realtimeSinceStartup;
					}else{
						Application.Quit();
					}
				}else {
					_UI.BtnPauseClick();
				}
				}
			}
		
	}

	//点击开始游戏
	public void StartGame(){
		_game.StartGame();
	}
	//点击开始游戏
	public void StartGuide(){
		_game.StartGuide();
	}

	public bool CheckFreeRate(){
		if(Application.platform == RuntimePlatform.Android){
		return false;
	}
	return false;
	}
	/// <summary>
	/// Records the reward as used under a key tied to VersionCode, so a new version code starts
	/// with a fresh key.
	/// </summary>
	public void FreeRate(){
		string temp = "FreeRate"+VersionCode;
		PlayerPrefs.SetString(temp,"true");
	}
	public bool CheckFreeShare(){
		return false;
	}
	public void FreeShare(){
		string temp = "FreeShare"+VersionCode;
		PlayerPrefs.SetString(temp,"true");
	}

	//点击评分 跳转到应用商店
	public void RateGame(){

				String url =
				"https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?type=Purple+Software&id=YOUR_APP_ID&mt=8&o=i";
				Application.OpenURL(url);
	}

	public void ShareWinSuccess(){
		if(CheckFreeShare()){
			FreeShare();
			AddCoin(true, 200);
			_soundPlayer.PlayBuyCoin();
			SaveCoin();
		}
	}

	/// <summary>
	/// Expects '#'-separated fields with an integer score first; int.Parse throws if that field is
	/// not numeric.
	/// </summary>
	public void onCheckPointsSucess(string s){
		string[] ss = s.Split('#');
		string score = ss[0];
		if(int.Parse(score)>0) {
			CostWallScore(score);
		}
	}
	public void CostWallScore(string s){
	}

	/// <summary>
	/// Parses "coins#id"; for example, "100#x" adds 100 coins, plays the buy sound and saves. A
	/// string without '#' throws when the second field is read.
	/// </summary>
	public void onCostSucess(string cost){
		string[] ss = cost.Split('#');
		int coins = int.Parse(ss[0]);
		string cid = ss[1];
		AddCoin(true, coins);
		_soundPlayer.PlayBuyCoin();
		SaveCoin();
		Debug.Log("ji fenqiang  duihuan :"+coins);
	}

	public void ClickAdWall(string str){
	}
}
