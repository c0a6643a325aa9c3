// The start: does the engine's part for the game's scripts. It builds the objects that the
// scripts look up or bind (art is blank placeholder names), runs the frames at 60 a second and
// turns typed lines into the player's taps, fingers and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the built scene's main scripts in static fields for Run, Text and Show to reach. Build
/// must run before any of them: Show reads game, and every button's onClick reads uiObject.
/// </summary>
public static class Scene {
	public static GameManager gameManager;
	public static Game game;
	public static UI ui;
	/// <summary>
	/// Every button's onClick lambda reads this field when it is tapped, not when the button is
	/// made. It is set before the first button is built.
	/// </summary>
	static GameObject uiObject;

	/// <summary>
	/// Every scene object is built through here. The position is local to the parent, and with no
	/// parent the object sits at the root. SetActive comes last, and before Engine.Load an inactive
	/// object is only marked, since Wake returns early until the scene is loaded.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true) {
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0, string tag = "Untagged", bool active = true) {
		GameObject go = Make(name, parent, x, y, tag, active);
		go.AddComponent<UISprite>().spriteName = sprite;
		return go;
	}

	static GameObject Label(string name, GameObject parent, string tag = "Untagged", bool active = true) {
		GameObject go = Make(name, parent, 0, 0, tag, active);
		go.AddComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// Gets or adds the object's single AudioSource, sets its clip and loop, then adds the script
	/// T. A second call on the same object would overwrite the clip of that one source.
	/// </summary>
	static T Sound<T>(GameObject go, string clip, bool loop = false) where T : Component {
		AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		source.loop = loop;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The size is in local units, which BoxCollider2D multiplies by the world scale. A Rigidbody2D
	/// makes the object count for Engine.Triggers, which skips pairs where neither side has one.
	/// </summary>
	static void Box(GameObject go, float w, float h, bool body = false) {
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		if (body) go.AddComponent<Rigidbody2D>();
	}

	/// <summary>A button on its screen's tap layer; its onClick calls the UI method its name says.
	/// Its SoundPlay clicks on the tap, but for the fly buttons, whose UI methods click themselves.</summary>
	static GameObject Button(string name, GameObject parent, string layer, bool active = true) {
		// The sprite name equals the button name, so Show prints no bracket for the button until a
		// script changes its sprite.
		GameObject go = Sprite(name, parent, name, 0, 0, "Untagged", active);
		// The layer index comes from LayerMask.names, set at the start of Build; for example
		// Setting is 3, bit value 8. UICamera.Reaches lets a tap through only when that bit is in
		// the camera's eventReceiverMask.
		go.layer = LayerMask.NameToLayer(layer);
		if (!name.EndsWith("Fly")) Sound<SoundPlay>(go, "btnclick");
		// The lambda captures name, so BtnPlay sends BtnPlayClick. The two BtnFree buttons both
		// send BtnFreeClick.
		go.AddComponent<UIButton>().onClick = () => uiObject.SendMessage(name + "Click");
		return go;
	}

	static GameObject Panel(string name, GameObject parent, bool active = true) {
		GameObject go = Make(name, parent, 0, 0, "Untagged", active);
		go.AddComponent<UIPanel>();
		return go;
	}

	/// <summary>
	/// Takes the tree out of GameObject.all, so Find, broadcasts and triggers skip it until
	/// Instantiate clones it.
	/// </summary>
	static GameObject Prefab(GameObject go) {
		Engine.Prefab(go);
		return go;
	}

	/// <summary>A stone whose sprites each hold a grandchild collider "Stone" blocking the lane at x.</summary>
	static GameObject Stone(string name, GameObject bomb, params float[] lanes) {
		GameObject go = Make(name);
		Sound<SoundPlay>(go, "bomb");
		Stone stone = go.AddComponent<Stone>();
		stone.prefabBomb = bomb;
		// Makes one sprite per lane value, named Sprite0, Sprite1 and so on. StoenBigOne, with
		// lanes -234 and 0, gets two sprites, each with its own 150 by 100 box one level below it.
		stone.sprites = lanes.Select((x, i) => {
			GameObject sprite = Sprite("Sprite" + i, go, "stone", x);
			// This box has no body, so among the objects Build makes it meets only those that have
			// one: the two players and the two fly objects.
			Box(Make("Stone", sprite), 150, 100);
			return sprite;
		}).ToArray();
		return Prefab(go);
	}

	/// <summary>
	/// Order matters here. Engine.Reset clears any earlier build, the globals are set before any
	/// object is made, and Engine.Load runs last.
	/// </summary>
	public static void Build(string prefsPath, int seed, SystemLanguage language) {
		Engine.Reset();
		// The index in this array is the layer number, so it must be set before Button calls
		// NameToLayer.
		LayerMask.names = new[] { "Default", "Nothing", "Start", "Setting", "Shop", "GameOver" };
		Screen.width = 720;
		Screen.height = 1280;
		Application.platform = RuntimePlatform.Android;
		Application.systemLanguage = language;
		PlayerPrefs.Open(prefsPath);
		// Seeding the shared generator makes a run repeatable: the same seed and the same typed
		// commands give the same random draws.
		UnityEngine.Random.InitState(seed);
		// UISpriteAnimation builds its frames from these names by prefix. For example, prefix coin
		// gives coin1 to coin4, ordered by length and then by name.
		UISprite.atlas = new List<string> { "coin1", "coin2", "coin3", "coin4", "anyellow1", "anyellow2", "anyellow3", "anred1", "anred2", "anred3",
			"snowin1", "snowin2", "snowin3", "ansnow1", "ansnow2", "ansnow3", "snowout1", "snowout2", "snowout3" };

		GameObject camera = Make("Main Camera", null, 0, 0, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		camera.AddComponent<FPSDisplay>();

		// The GameManager tag lets GoogleIAB's purchase answer find this object with
		// FindGameObjectWithTag. The music clip loops.
		GameObject managerObject = Make("GameManager", null, 0, 0, "GameManager");
		gameManager = Sound<GameManager>(managerObject, "music", true);
		gameManager.googleAnalytics = managerObject.AddComponent<GoogleAnalyticsV3>();

		SoundPlayer soundPlayer = Sound<SoundPlayer>(Make("SoundPlayer", null, 0, 0, "SoundPlayer"), "none");
		soundPlayer.audioBuyCoin = new AudioClip("buycoin");
		soundPlayer.audioOverAddCoin = new AudioClip("overaddcoin");
		soundPlayer.audioCountDown = new AudioClip("countdown");
		soundPlayer.audioContiune = new AudioClip("continue");
		soundPlayer.audioBtnClick = new AudioClip("btnclick");

		// The game's world: scaled by Game, scrolling walls with snow on the side lanes, the pair
		// of players, the stones falling from above, the coins and the flying players.
		GameObject gameObject = Make("Game");
		game = gameObject.AddComponent<Game>();
		game.googleAnalytics = gameManager.googleAnalytics;
		// BGLayer, BG and both walls each carry their own MoveBG. The walls sit at x -290 and 290
		// inside BGLayer.
		GameObject bg = Make("BGLayer", gameObject);
		bg.AddComponent<MoveBG>();
		Make("BG", bg, 0, 0, "BG").AddComponent<MoveBG>();
		foreach (int side in new[] { -1, 1 }) {
			GameObject wall = Make(side < 0 ? "LeftWall" : "RightWall", bg, side * 290, 0, "Wall");
			wall.AddComponent<MoveBG>();
			Box(Make("Snow", wall, 0, 0, "Snow"), 60, 200);
		}

		// Both players are children of this object. While nothing is scaled, their world positions
		// are (-34, -260) and (34, -260).
		GameObject playerControl = Make("PlayerControl", gameObject, 0, -260);
		Sound<SoundPlay>(playerControl, "comein");
		PlayerControl control = playerControl.AddComponent<PlayerControl>();
		GameObject[] players = new GameObject[2];
		foreach (int i in new[] { 0, 1 }) {
			players[i] = Sprite(i == 0 ? "LeftPlayer" : "RightPlayer", playerControl, i == 0 ? "yellow" : "red", i == 0 ? -34 : 34);
			Sound<SoundPlay>(players[i], "dead");
			Box(players[i], 50, 50, true);
			players[i].AddComponent<myPlayer>();
		}
		control.objLeftPlayer = players[0];
		control.objRightPlayer = players[1];
		control.objLeftEye = Sprite("LeftEye", players[0], "eye", 0, 0, "Untagged", false);
		control.objRightEye = Sprite("RightEye", players[1], "eye", 0, 0, "Untagged", false);
		game.objPlayerControl = playerControl;
		gameManager.objPlayer = playerControl;

		// Spark is a prefab that the Bomb prefab references, and the stone prefabs reference Bomb
		// in turn. Instantiate remaps only references inside the cloned tree, so a cloned stone
		// still points at the Bomb prefab itself.
		GameObject spark = Prefab(Sprite("Spark", null, "spark"));
		GameObject bomb = Make("Bomb");
		bomb.AddComponent<Bomb>().prefabBomb = spark;
		Prefab(bomb);
		// The stone layer starts inactive at y 1100, above the 640 half-height of the 1280 screen.
		// Broadcasts, starts and triggers skip it until it is made active.
		GameObject stones = Make("StoneLayer", gameObject, 0, 1100, "Untagged", false);
		// In this array, index 0 blocks x 0, index 1 blocks x -234, and index 2 blocks both.
		stones.AddComponent<MoveStone>().perfabStones = new[] { Stone("StoneMiddle", bomb, 0), Stone("StoneLeft", bomb, -234), Stone("StoenBigOne", bomb, -234, 0) };
		game.objStoneLayer = stones;

		// The tag is set before the coin becomes a prefab, so every clone carries it and appears
		// in Show's coins line.
		GameObject coin = Sprite("Coin", null, "coin1", 0, 0, "Coin");
		Sound<SoundPlay>(coin, "coin");
		Box(coin, 60, 60);
		coin.AddComponent<Coin>();
		game.prefabCoin = Prefab(coin);
		game.prefabFlyLine = Prefab(Sprite("FlyLine", null, "line"));
		game.objCoinLayer = Make("CoinLayer", gameObject);
		game.objBGLayer = bg;
		// Both snow sprites sit at the players' height of -260, at x -268 and 268, just inside the
		// walls at 290.
		game.objLeftSnow = Sprite("LeftSnow", gameObject, "snowin1", -268, -260, "Untagged", false);
		game.objRightSnow = Sprite("RightSnow", gameObject, "snowin1", 268, -260, "Untagged", false);
		foreach (GameObject snow in new[] { game.objLeftSnow, game.objRightSnow }) {
			Sound<SoundPlay>(snow, "snow");
			snow.AddComponent<SnowAnimation>();
		}
		game.objBigFly = Sprite("BigFly", gameObject, "bigfly", 0, -260, "Untagged", false);
		game.objSmallFly = Sprite("SmallFly", gameObject, "smallfly", 0, -260, "Untagged", false);
		foreach (GameObject fly in new[] { game.objBigFly, game.objSmallFly }) {
			Box(fly, 600, 100, true);
			fly.AddComponent<FlyPlayer>();
		}

		// The screens: start menu with settings, continue panel, over screen, shop, in-game UI.
		uiObject = Make("UI");
		ui = uiObject.AddComponent<UI>();
		ui.GameFont = Make("GameFont", uiObject);
		ui.NumFont = Make("NumFont", uiObject);
		ui.objLogo = Sprite("Logo", uiObject, "logo");
		ui.objCoinLabel = Label("CoinLabel", uiObject);
		ui.objCoinSprite = Sprite("CoinIcon", uiObject, "coin1", -300, 600);
		ui.objScoreLabel = Label("BestScore", uiObject, "BestScoreText");
		ui.objScoreSprite = Sprite("BestIcon", uiObject, "best");
		// Groups the control, continue and over panels, so one SetActive on it hides or shows all
		// three; activeInHierarchy checks every parent.
		GameObject notShop = Make("NotShopUI", uiObject);
		ui.objControlUI = Panel("ControlUI", notShop);
		ui.objStartUI = Make("StartUI", ui.objControlUI);
		// All on the Start layer, so the camera's mask decides whether the start screen takes
		// taps.
		foreach (string b in new[] { "BtnPlay", "BtnGuide", "BtnSetting", "BtnShowShop", "BtnLeader", "BtnAchi", "BtnFacebook" })
			Button(b, ui.objStartUI, "Start");
		// BtnFree is made twice, here and in the shop. Find and click take whichever active one
		// was created first, which is this one while both are active.
		ui.objStartFreeBtn = Button("BtnFree", ui.objStartUI, "Start");
		ui.objSettingUI = Make("SettingUI", ui.objControlUI, 0, 0, "Untagged", false);
		ui.objBtnMusic = Button("BtnMusic", ui.objSettingUI, "Setting");
		ui.objBtnEffect = Button("BtnEffect", ui.objSettingUI, "Setting");
		Button("BtnBack", ui.objSettingUI, "Setting");

		ui.objGameOverUI = Panel("GameOverUI", notShop, false);
		Button("BtnContinue", ui.objGameOverUI, "GameOver");
		ui.objGameOverFreeBtn = Button("BtnGameOverFree", ui.objGameOverUI, "GameOver");
		ui.objGameOverCoin = Label("ContinuePrice", ui.objGameOverUI);
		ui.objGameOverTime = Label("ContinueTime", ui.objGameOverUI);
		ui.objGameOverGiveUp = Make("GiveUp", ui.objGameOverUI);
		ui.objGameOverGiveUpBtn = Button("BtnGiveUp", ui.objGameOverGiveUp, "GameOver");

		ui.objOverUI = Panel("OverUI", notShop, false);
		ui.objOverTitle = Label("OverTitle", ui.objOverUI);
		ui.objOverCoin = Label("OverCoin", ui.objOverUI);
		ui.objOverScore = Label("OverScore", ui.objOverUI);
		ui.objOverBest = Sprite("OverBest", ui.objOverUI, "best");
		ui.objOverBestScore = Label("OverBestScore", ui.objOverUI);
		ui.objOverShare = Panel("OverShare", ui.objOverUI);
		// These share buttons take the Start layer, so they answer taps under the same mask bit as
		// the start screen.
		Button("BtnLeftShare", ui.objOverShare, "Start");
		Button("BtnRightShare", ui.objOverShare, "Start");

		ui.objShopUI = Make("ShopUI", uiObject, 0, 0, "Untagged", false);
		foreach (string b in new[] { "BtnShopCell1", "BtnShopCell2", "BtnShopCell3", "BtnHideShop" })
			Button(b, ui.objShopUI, "Shop");
		ui.objShopFreeBtn = Button("BtnFree", ui.objShopUI, "Shop");
		ui.objNotShopUI = notShop;

		game.objGameUI = Make("GameUI", uiObject, 0, 0, "Untagged", false);
		// Default is layer 0, so these buttons take taps whenever bit 0 is in the camera's mask.
		ui.objPauseBtn = Button("BtnPause", game.objGameUI, "Default");
		ui.objPauseResumeBtn = Button("BtnResume", game.objGameUI, "Default", false);
		ui.objPauseLabel = Label("PauseLabel", game.objGameUI, "Untagged", false);
		// One label object serves as both game.objScore and ui.objScore.
		game.objScore = ui.objScore = Label("Score", game.objGameUI);
		ui.objFly = Make("Fly", uiObject, 0, 0, "Untagged", false);
		Button("BtnSmallFly", ui.objFly, "Default");
		Button("BtnBigFly", ui.objFly, "Default");
		ui.objFlush = Sprite("Flush", uiObject, "flush", 0, 0, "Untagged", false);
		// Flush fades from the default alpha 1 to 0 over the default 1 second, then calls
		// ui.FlushFinish.
		ui.objFlush.AddComponent<TweenAlpha>().onFinished = ui.FlushFinish;
		ui.objFlush.GetComponent<TweenAlpha>().to = 0;
		ui.objTip = Label("Tip", uiObject, "Untagged", false);
		// Tip keeps from and to at 1, so its tween changes no alpha and only waits 1.5 seconds
		// before calling TipFinish.
		ui.objTip.AddComponent<TweenAlpha>().onFinished = ui.TipFinish;
		ui.objTip.GetComponent<TweenAlpha>().duration = 1.5f;
		game.objGuideLabel = Label("GuideLabel", uiObject, "Untagged", false);
		game.objGuideLeft = Sprite("GuideLeft", uiObject, "arrow", -200, 0, "Untagged", false);
		game.objGuideRight = Sprite("GuideRight", uiObject, "arrow", 200, 0, "Untagged", false);
		// The guide arrows tween from 0.2 up to the default 1.
		game.objGuideLeft.AddComponent<TweenAlpha>().from = 0.2f;
		game.objGuideRight.AddComponent<TweenAlpha>().from = 0.2f;

		gameManager.objGame = gameObject;
		gameManager.objUI = uiObject;

		// FingerGestures turns a screen point into a world point by subtracting half the screen,
		// so (360, 640) becomes (0, 0). Every on-screen point lies in this box. Because it is made
		// last, an earlier active collider under the point is picked first.
		GameObject touch = Make("TouchArea");
		Box(touch, Screen.width, Screen.height);
		touch.AddComponent<GameTouchManager>();

		// Awake was held back until now, so every script wakes with all the fields set above
		// already wired.
		Engine.Load();
	}

	/// <summary>One typed command; false when it is not known.</summary>
	public static bool Run(string line) {
		// Splits into at most four parts, and the fourth keeps its spaces: "send Obj Method some
		// text" passes "some text" as one argument. A blank line counts as known.
		string[] p = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		try {
			// A number that fails to parse throws FormatException and gets the same
			// unknown-command answer as a wrong word.
			if (Command(p)) return true;
		} catch (FormatException) {
		}
		Console.WriteLine("unknown command: " + line);
		return false;
	}

	static bool Command(string[] p) {
		// The key joins the word and the part count, so "wait 2" becomes wait/2. A command with
		// the wrong number of parts falls through to the checks below and then to false.
		switch (p[0] + "/" + p.Length) {
		case "wait/2":
			// Converts seconds to frames at 60 a second: wait 0.5 runs 30 frames of 1/60 s, and
			// zero or a negative time runs none. It stops early once Application.Quit has been
			// called.
			for (int i = (int)Math.Round(double.Parse(p[1]) * 60); i > 0 && !Application.quitRequested; i--) Engine.Frame(1 / 60f);
			return true;
		case "click/2":
			// Find returns only active objects, so a hidden button gives null and this message.
			if (!UICamera.Tap(GameObject.Find(p[1]))) Console.WriteLine("no tap reaches " + p[1]);
			return true;
		case "down/4":
			FingerGestures.Down(int.Parse(p[1]), new Vector2(float.Parse(p[2]), float.Parse(p[3])));
			return true;
		case "move/4":
			FingerGestures.Move(int.Parse(p[1]), new Vector2(float.Parse(p[2]), float.Parse(p[3])));
			return true;
		case "up/2":
			FingerGestures.Up(int.Parse(p[1]));
			return true;
		case "pause/1":
		case "resume/1":
			// One broadcast serves both words, with true only for pause. It reaches every
			// component of every active object, whether enabled or started.
			Engine.Broadcast("OnApplicationPause", p[0] == "pause");
			return true;
		case "show/1":
			Console.Write(Show());
			return true;
		}
		// The key is held for one frame and released on the next, because Engine.Frame clears
		// Input's down and up sets at the end of each frame. Only escape is accepted.
		if (p[0] == "key" && p.Length == 2 && p[1] == "escape") {
			Input.Key(KeyCode.Escape, true);
			Engine.Frame(1 / 60f);
			Input.Key(KeyCode.Escape, false);
			Engine.Frame(1 / 60f);
			return true;
		}
		// Known only when an active object has that name. A fourth part is passed as a string
		// argument.
		if (p[0] == "send" && p.Length >= 3 && GameObject.Find(p[1]) != null) {
			if (p.Length == 4) GameObject.Find(p[1]).SendMessage(p[2], p[3]);
			else GameObject.Find(p[1]).SendMessage(p[2]);
			return true;
		}
		return false;
	}

	/// <summary>The active label of that name's text, null when none shows.</summary>
	public static string Text(string name) {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>What the screen shows.</summary>
	public static string Show() {
		// A snapshot of the active objects in creation order; each section below filters it.
		var all = GameObject.all.Where(g => g.activeInHierarchy).ToList();
		string s = "";
		foreach (GameObject go in all.Where(g => g.GetComponent<UILabel>() != null)) s += "label " + go.name + ": " + go.GetComponent<UILabel>().text + "\n";
		// Lists the buttons a tap can reach now. The current sprite is shown in brackets when it
		// differs from the button's own name.
		s += "buttons:" + string.Concat(all.Where(g => UICamera.Reaches(g)).Select(g => " " + g.name + (g.GetComponent<UISprite>().spriteName != g.name ? "(" + g.GetComponent<UISprite>().spriteName + ")" : ""))) + "\n";
		foreach (string name in new[] { "LeftPlayer", "RightPlayer" }) {
			GameObject player = GameObject.Find(name);
			// The position prints as rounded x and y through the stub's Vector3.ToString.
			if (player != null) s += name + " " + player.transform.position + " " + player.GetComponent<UISprite>().spriteName + "\n";
		}
		// Lists the rounded world x of each sprite still active, so a stone with one sprite
		// switched off shows one lane fewer.
		foreach (Stone stone in all.Select(g => g.GetComponent<Stone>()).Where(c => c != null))
			s += "stone " + stone.name + " " + stone.transform.position + " blocks x" + string.Concat(stone.sprites.Where(g => g.activeSelf).Select(g => " " + Math.Round(g.transform.position.x))) + "\n";
		s += "coins:" + string.Concat(all.Where(g => g.tag == "Coin").Select(g => " " + g.transform.position)) + "\n";
		s += "camera x " + Math.Round(Camera.main.transform.localPosition.x) + ", status " + game._gameStatus + (game.isFly ? ", flying" : "") + "\n";
		// GUI.labels holds what OnGUI drew in the last frame and is empty before any frame.
		s += "fps: " + string.Join(" ", GUI.labels) + "\n";
		return s;
	}
}

public static class Program {
	static int Main(string[] args) {
		// Invariant culture makes typed numbers parse, and positions print, with a dot whatever
		// the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string prefs = "game.prefs";
		// Without --seed the clock seeds the random draws, so runs differ.
		int seed = Environment.TickCount;
		// Options come in pairs; a last option without a value is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
		// Turkish only when LANG starts with tr; English otherwise, including when LANG is unset.
		Scene.Build(prefs, seed, lang.StartsWith("tr") ? SystemLanguage.Turkish : SystemLanguage.English);
		// Reads commands until input ends or the game quits. An unknown command is reported but
		// does not stop the loop.
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) Scene.Run(line);
		return 0;
	}
}
