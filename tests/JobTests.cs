/*
 * Plays the game through scripted sessions. Each test builds a Play from saved key=value
 * preferences and drives it with step strings: clicks on named buttons, touch downs and ups by
 * finger number and screen point, waits in seconds, key presses and sent messages. It then checks
 * the printed log that Do returns, scene text read through Scene, the saved preferences and fields
 * of the running game. Every Play sits in a using block, so each session is disposed before the
 * next test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of JOBS.md, with the error paths it rests on.</summary>
public class JobTests {
	/// <summary>
	/// Marks the guide as already seen, so BtnPlay goes straight to the game. The guide test leaves
	/// it out and checks that the guide writes this key itself.
	/// </summary>
	const string Played = "GuideKey=true";

	[Fact]
	public void LaunchWritesCoinsOnceAndReadsThemBackInTheSystemLanguage() {
		// The 500 checked next is the starting amount, since no CoinKey is saved yet.
		using (var p = new Play("BestScoreKey=42")) {
			string printed = p.Do();
			Assert.Equal(500, p.Coins);
			Assert.Equal("42", Scene.Text("BestScore"));
			Assert.Contains("facebook: logged in", printed);
			Assert.Contains("play games: signed in", printed);
			Assert.Contains("sound: music (loop)", printed);
			// The saved coin value must be 20 or more base64-alphabet characters, not the plain
			// number.
			Assert.Matches("CoinKey=[A-Za-z0-9+/]{20,}", p.Saved);
			// The next purchase is answered as paid with 60 coins, so reopening must read back 500
			// + 60 = 560.
			GoogleIAB.Instance().AnswerPaidOnce(60);
			p.Do("click BtnShowShop", "wait 2", "click BtnShopCell1", "wait 1.5");
			// Reopening in Turkish checks two things: the coins survive a restart, and the guide
			// text follows the system language.
			p.Open(SystemLanguage.Turkish);
			Assert.Equal(560, p.Coins);
			p.Do("click BtnGuide", "wait 1");
			Assert.Equal("Sol tarafa basılı tut", Scene.Text("GuideLabel"));
		}
	}

	[Fact]
	public void CoinsSavedUnderAnotherDeviceOrUnreadableAreNotTaken() {
		// SystemInfo is static and shared by every test, so the identifier is put back in finally
		// even when an assert fails.
		string device = SystemInfo.deviceUniqueIdentifier;
		try {
			using (var p = new Play()) {
				// Coins are saved under the first identifier, then read back under another.
				// Expecting 0 rather than 500 ties the saved value to the device.
				SystemInfo.deviceUniqueIdentifier = "another phone";
				p.Open();
				Assert.Equal(0, p.Coins);
			}
			// With firstTime=1 preset, the expected 0 shows that the unreadable value was dropped
			// rather than replaced by starting coins.
			using (var p = new Play("firstTime=1", "CoinKey=not a saved string"))
				Assert.Equal(0, p.Coins);
		} finally {
			SystemInfo.deviceUniqueIdentifier = device;
		}
	}

	[Fact]
	public void GuideRunsLeftRightBothLetGoThenStartsTheGame() {
		using (var p = new Play()) {
			p.Do("click BtnPlay", "wait 1", "pause");
			Assert.Equal(GameStatus.Start, Play.Game._gameStatus);
			Assert.Equal("Hold the left side", Scene.Text("GuideLabel"));
			// The step format is "down finger x y". x = 100 is the left side and x = 600 the right
			// side, as the guide labels show.
			p.Do("down 1 100 600", "wait 1.5");
			Assert.Equal("Hold the right side", Scene.Text("GuideLabel"));
			p.Do("up 1", "down 2 600 600", "wait 1.5");
			Assert.Equal("Hold both sides", Scene.Text("GuideLabel"));
			p.Do("down 1 100 600", "wait 1.5");
			Assert.Equal("Let go", Scene.Text("GuideLabel"));
			p.Do("up 1", "up 2", "wait 1.5");
			Assert.Equal("Ready? Dodge the stones!", Scene.Text("GuideLabel"));
			p.Do("wait 1.5");
			Assert.Null(Scene.Text("GuideLabel"));
			Assert.False(Play.Game._isGuide);
			Assert.Contains("GuideKey=true", p.Saved);
		}
	}

	[Fact]
	public void StonesComeAfterThreeSecondsAndEachPassingOneScores() {
		using (var p = new Play(Played)) {
			// No stone at 2.8 s but one at 3.3 s, so stones begin between those two times.
			p.Do("click BtnPlay", "wait 2.8");
			Assert.DoesNotContain("stone ", Scene.Show());
			p.Do("wait 0.5");
			Assert.Contains("stone ", Scene.Show());
			// Keeps the game going until the score reaches 10. At that score the speed must be 930
			// and six coins must be active.
			p.Survive(() => Play.Game._score == 10);
			Assert.Equal("10", Scene.Text("Score"));
			Assert.Equal(930, Play.Game.GetSpeed());
			Assert.Equal(6, GameObject.FindGameObjectsWithTag("Coin").Length);
		}
	}

	[Fact]
	public void FingersMoveSplitAndBringBackThePairAndTheCamera() {
		using (var p = new Play(Played)) {
			p.Do("click BtnPlay", "wait 1", "down 1 100 600", "wait 0.6");
			// One finger on the left pushes RightPlayer past x = -150 and shifts the camera to
			// -40. Here the third argument is a rounding precision in decimal places, not a
			// tolerance.
			Assert.True(GameObject.Find("RightPlayer").transform.localPosition.x < -150);
			Assert.Equal(-40, Camera.main.transform.localPosition.x, 1);
			p.Do("down 2 600 600", "wait 0.6");
			// A second finger on the other side splits the pair into Double, with RightPlayer at
			// 268.
			Assert.Equal(MoveStatus.Double, Play.Game._playerControl.currentStatus);
			Assert.Equal(268, GameObject.Find("RightPlayer").transform.localPosition.x, 1);
			// Lifting both fingers and touching with new finger numbers 3 and 4 must bring the
			// pair back to Normal.
			p.Do("up 1", "up 2", "down 3 800 600", "down 4 100 1300", "wait 0.6");
			Assert.Equal(MoveStatus.Normal, Play.Game._playerControl.currentStatus);
			Assert.Equal(-34, GameObject.Find("LeftPlayer").transform.localPosition.x, 1);
			// While flying, a touch leaves the status Normal.
			p.Do("click BtnSmallFly", "down 1 100 600", "wait 0.5");
			Assert.Equal(MoveStatus.Normal, Play.Game._playerControl.currentStatus);
		}
	}

	[Fact]
	public void EachCoinTouchedFliesToTheIconAndCountsOnce() {
		using (var p = new Play(Played)) {
			p.Do("click BtnPlay");
			p.Survive(() => Play.Game._score == 13);
			// GameObject.all is used instead of FindGameObjectsWithTag because taken coins become
			// inactive, and Unity's tag search returns only active objects.
			var coins = GameObject.all.Where(g => g.tag == "Coin").ToList();
			int taken = coins.Count(c => !c.activeSelf);
			Assert.InRange(taken, 1, 6);
			// Each taken coin adds exactly one: for example, 3 taken gives 503.
			Assert.Equal(500 + taken, p.Coins);
		}
	}

	[Fact]
	public void SnowOnASideLanePlaysAndStopsWhenLeft() {
		using (var p = new Play(Played)) {
			// The snow sound comes only after moving to a side lane, and it must stop again within
			// the same two seconds.
			Assert.DoesNotContain("snow", p.Do("click BtnPlay", "wait 2"));
			string printed = p.Do("down 1 100 600", "wait 2");
			Assert.Contains("sound: snow", printed);
			Assert.Contains("sound stops: snow", printed);
		}
	}

	[Fact]
	public void DeathShowsFramesEyeContinuePanelAndReportsTheScore() {
		using (var p = new Play(Played)) {
			// The death output and the two seconds after it are joined, so the sound and report
			// checks see both.
			string printed = p.Die(120, "down 1 100 600", "down 2 600 600") + p.Do("wait 2");
			int score = Play.Game._score;
			Assert.Contains(" an", Scene.Show());
			Assert.True(Play.Game._playerControl.objLeftEye.activeSelf || Play.Game._playerControl.objRightEye.activeSelf);
			// The first continue costs 50 and offers 14 seconds.
			Assert.Equal("50", Scene.Text("ContinuePrice"));
			Assert.Equal("14", Scene.Text("ContinueTime"));
			Assert.Contains("sound: countdown", printed);
			Assert.Contains("facebook: score " + score + " posted", printed);
			Assert.Contains("score " + score + " reported to LEADERBOARD_ID", printed);
			// The score reached earns achievement 2 but not achievement 3.
			Assert.Contains("achievement ACHIEVEMENT_ID_2", printed);
			Assert.DoesNotContain("ACHIEVEMENT_ID_3", printed);
			Assert.Contains("interstitial ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX shown", printed);
			p.Do("click BtnContinue");
			printed = "";
			// Waits up to 10 s in half-second steps for the second death to end the game.
			for (int i = 0; i < 20 && Play.Game._gameStatus != GameStatus.Over; i++) printed += p.Do("wait 0.5");
			printed += p.Do("wait 2");
			// After a continue, a second death shows no interstitial again and plays "dead"
			// exactly once.
			Assert.DoesNotContain("shown", printed);
			Assert.Single(printed.Split('\n'), line => line == "sound: dead");
			Assert.True(Play.Game._playerControl.objLeftEye.activeSelf || Play.Game._playerControl.objRightEye.activeSelf);
		}
	}

	[Fact]
	public void ContinuePaysMoreEachTimeAndOpensTheShopWithoutCoins() {
		using (var p = new Play(Played)) {
			p.Die();
			p.Do("wait 1.2", "click BtnContinue", "wait 1.2");
			// 500 - 50 = 450 after the first continue, and the next price is 100.
			Assert.Equal(450, p.Coins);
			Assert.Equal(GameStatus.Start, Play.Game._gameStatus);
			Assert.Equal(100, Play.Game.CountCoin());
			Scene.gameManager.totalCoin = 5000;
			// With enough coins each continue doubles the price, 100 → 200 → 400 → 800, and then
			// it stays capped at 1000.
			Assert.Equal(new[] { 200, 400, 800, 1000, 1000 }, Enumerable.Range(0, 5).Select(i => Play.Game.ContinueGame() ? Play.Game.CountCoin() : 0));
			// Ten coins cannot pay the continue, so the shop opens over the game-over state.
			// Hiding the shop returns to the continue panel.
			Scene.gameManager.totalCoin = 10;
			p.Die();
			p.Do("wait 1.2", "click BtnContinue", "wait 2");
			Assert.Equal(GameStatus.Over, Play.Game._gameStatus);
			Assert.Contains("buttons: BtnShopCell1", Scene.Show());
			p.Do("click BtnHideShop", "wait 2");
			Assert.Contains("buttons: BtnContinue", Scene.Show());
		}
	}

	[Fact]
	public void GiveUpAndTimeOutShowTheOverScreenAndSaveTheBest() {
		using (var p = new Play(Played)) {
			// The first death sets a new record. The second, at a lower score, waits out the
			// countdown instead of giving up, and still shows the earlier best.
			p.Die(7);
			p.Do("wait 1.5", "click BtnGiveUp", "wait 3");
			Assert.Equal("New record!", Scene.Text("OverTitle"));
			string best = Play.Game._score.ToString();
			Assert.Equal(best, Scene.Text("OverScore"));
			Assert.Contains("BestScoreKey=" + best, p.Saved);
			Assert.Contains("buttons: BtnPlay", Scene.Show());
			p.Die(3);
			p.Do("wait 18.5");
			Assert.Equal("Score", Scene.Text("OverTitle"));
			Assert.Equal(best, Scene.Text("OverBestScore"));
			Assert.Contains("buttons: BtnPlay", Scene.Show());
		}
	}

	[Fact]
	public void PauseStopsTheGameAndResumeCountsDown() {
		using (var p = new Play(Played)) {
			p.Do("pause");
			// Pausing before play starts shows no countdown label.
			Assert.Null(Scene.Text("PauseLabel"));
			p.Do("click BtnPlay", "wait 3.5", "click BtnPause");
			string before = Scene.Show();
			Assert.Equal(GameStatus.Pause, Play.Game._gameStatus);
			// A second of waiting while paused must leave the whole scene unchanged.
			Assert.Equal(before, p.Do("wait 1", "show"));
			p.Do("click BtnResume", "wait 0.5");
			// Resuming counts down from 3, one step per second, before the status returns to
			// Start.
			Assert.Equal("3", Scene.Text("PauseLabel"));
			p.Do("wait 1");
			Assert.Equal("2", Scene.Text("PauseLabel"));
			p.Do("wait 2");
			Assert.Equal(GameStatus.Start, Play.Game._gameStatus);
			Assert.NotEqual(before, Scene.Show());
			p.Do("resume", "pause");
			Assert.Equal(GameStatus.Pause, Play.Game._gameStatus);
		}
	}

	[Fact]
	public void FlyingCostsCoinsBombsStonesAndEndsAtItsTarget() {
		using (var p = new Play(Played)) {
			p.Do("click BtnPlay", "wait 1", "click BtnSmallFly", "wait 0.5");
			// The small fly costs 20 coins: 500 → 480.
			Assert.Equal(480, p.Coins);
			Assert.True(Play.Game.isFly);
			Assert.NotNull(GameObject.Find("FlyLine(Clone)"));
			string printed = "";
			// Waits up to 20 s for the flight to end. The score at its end is the flight's target
			// of 20.
			for (int i = 0; i < 40 && Play.Game.isFly; i++) printed += p.Do("wait 0.5");
			Assert.Equal(20, Play.Game._score);
			Assert.Contains("sound: bomb", printed);
			Assert.NotNull(GameObject.Find("Flush"));
			Assert.NotNull(GameObject.Find("LeftPlayer"));
		}
		using (var p = new Play(Played)) {
			p.Do("click BtnPlay", "wait 1");
			// 49 coins is too few for the big fly. Nothing is charged, and the tip disappears
			// within two seconds.
			Scene.gameManager.totalCoin = 49;
			p.Do("click BtnBigFly");
			Assert.False(Play.Game.isFly);
			Assert.Equal(49, Scene.gameManager.totalCoin);
			Assert.Equal("Not enough coins!", Scene.Text("Tip"));
			p.Do("wait 2");
			Assert.Null(Scene.Text("Tip"));
		}
	}

	[Fact]
	public void SettingsSwitchMusicAndEffectsAndKeepThem() {
		using (var p = new Play(Played)) {
			Assert.Contains("sound: btnclick", p.Do("click BtnSetting", "wait 2"));
			// The settings panel blocks taps on BtnPlay.
			Assert.Contains("no tap reaches BtnPlay", p.Do("click BtnPlay"));
			Assert.Contains("sound stops: music", p.Do("click BtnMusic", "click BtnEffect"));
			Assert.Contains("BtnMusic(musicoff) BtnEffect(soundoff)", Scene.Show());
			// With music and effects both off, neither menus nor flying produce any sound.
			Assert.DoesNotContain("sound:", p.Do("click BtnBack", "wait 1.5", "click BtnPlay", "wait 1"));
			Assert.DoesNotContain("sound:", p.Do("click BtnSmallFly"));
			// After reopening, music stays off and effects stay disabled, so both settings were
			// saved.
			p.Open();
			Assert.DoesNotContain("sound: music", p.Do());
			Assert.False(Scene.gameManager._effectOn);
			p.Do("click BtnSetting", "wait 2", "click BtnMusic");
			Assert.Contains("BtnMusic(musicon) BtnEffect(soundoff)", Scene.Show());
		}
	}

	[Fact]
	public void ShopPacksAskBillingWhichAnswersUnpaid() {
		using (var p = new Play()) {
			p.Do("click BtnShowShop", "wait 2");
			string printed = p.Do("click BtnShopCell1", "click BtnShopCell2", "click BtnShopCell3", "wait 1.5");
			// Split returns one more piece than there are separators, so subtracting 1 counts the
			// three unpaid answers. Coins stay at 500.
			Assert.Equal(3, printed.Split("unpaid").Length - 1);
			Assert.Equal(500, p.Coins);
			p.Do("click BtnHideShop", "wait 2");
			Assert.Contains("buttons: BtnPlay", Scene.Show());
		}
	}

	[Fact]
	public void LeaderboardAndAchievementsShowWhatWasReported() {
		using (var p = new Play(Played)) {
			p.Die(85);
			p.Do("wait 1.5", "click BtnGiveUp", "wait 3");
			Assert.Contains("leaderboard LEADERBOARD_ID: " + Play.Game._score, p.Do("click BtnLeader"));
			Assert.Contains("achievements: ACHIEVEMENT_ID_1", p.Do("click BtnAchi"));
		}
	}

	[Fact]
	public void FacebookShareOpensTheFeedDialogWithTheBestScore() {
		using (var p = new Play("BestScoreKey=42")) {
			string printed = p.Do("click BtnFacebook");
			// The share text arrives form-encoded, with "+" for spaces and %3A for the colon.
			Assert.Contains("open url: http://www.facebook.com/dialog/feed?", printed);
			Assert.Contains("My+High+Score+is+%3A+42", printed);
		}
	}

	[Fact]
	public void OfferWallAddsTheCoinsItPaid() {
		using (var p = new Play()) {
			// Only the 30 of the cost message reaches the total: 500 + 30 = 530. Reopening checks
			// that it was saved.
			Assert.Contains("sound: buycoin", p.Do("send GameManager onCostSucess 30#wall", "send GameManager onCheckPointsSucess 12#x", "wait 1.2"));
			Assert.Equal(530, p.Coins);
			p.Open();
			Assert.Equal(530, p.Coins);
		}
	}

	[Fact]
	public void FreeRateAnswerOpensTheRatingPageAndAddsCoinsLater() {
		using (var p = new Play()) {
			// The rating answer opens the page and saves its flag at once. The 100 coins arrive
			// only later, between 0.5 s and 2.5 s.
			Assert.Contains("open url: https://userpub", p.Do("send UI AlertOk FreeRate", "wait 0.5"));
			Assert.Contains("FreeRate3=true", p.Saved);
			Assert.Equal(500, p.Coins);
			p.Do("wait 2");
			Assert.Equal(600, p.Coins);
			p.Open();
			Assert.Equal(600, p.Coins);
		}
	}

	[Fact]
	public void BackOnceToastsTwiceQuitsAndPausesInPlay() {
		using (var p = new Play(Played)) {
			p.Do("click BtnPlay", "wait 3.5");
			// The first back press shows a toast and pauses play.
			Assert.Contains("toast: Press once again to exit!", p.Do("key escape"));
			Assert.Equal(GameStatus.Pause, Play.Game._gameStatus);
			// A second press 2.5 s later does not quit, but one a second after that does, so only
			// presses close together quit.
			p.Do("wait 2.5", "key escape");
			Assert.False(Application.quitRequested);
			p.Do("wait 1", "key escape");
			Assert.True(Application.quitRequested);
		}
	}

	[Fact]
	public void FrameTimeShowsInTheCorner() {
		using (var p = new Play()) {
			p.Do("wait 2");
			// One label shows the frame time: 16.7 ms is one frame at 60 fps.
			Assert.Equal(new[] { "16.7 ms (60 fps)" }, GUI.labels);
		}
	}
}
