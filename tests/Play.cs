using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game as the start (example/) joins it: its scene, its frames and its typed
/// commands, with the printed lines collected. A script's exception fails the test.
/// </summary>
public class Play : IDisposable {
	readonly string prefs = Path.GetTempFileName();
	readonly TextWriter console = Console.Out, errors = Console.Error;
	readonly StringWriter output = new StringWriter(), failures = new StringWriter();

	public Play(params string[] saved) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		File.WriteAllLines(prefs, saved);
		Console.SetOut(output);
		Console.SetError(failures);
		Open();
	}

	public void Open(SystemLanguage language = SystemLanguage.English) { Scene.Build(prefs, 3, language); }

	/// <summary>Runs the lines; returns what was printed since the last call.</summary>
	public string Do(params string[] lines) {
		foreach (string line in lines) Assert.True(Scene.Run(line), line);
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	public string Saved { get { return File.ReadAllText(prefs); } }
	public int Coins { get { return int.Parse(Scene.Text("CoinLabel")); } }
	public static Game Game { get { return Scene.game; } }

	/// <summary>Plays with the fingers: before each stone the pair moves off the lanes it blocks.</summary>
	public void Survive(Func<bool> until, float seconds = 30) {
		bool left = false, right = false;
		for (int frame = 0; frame < seconds * 60 && !until(); frame++) {
			var lanes = GameObject.all.Where(g => g.name == "Stone" && g.activeInHierarchy && Math.Abs(g.transform.position.y + 100) < 330)
				.Select(g => Math.Sign(Math.Round(g.transform.position.x / 117))).ToList();
			if (lanes.Count > 0) {
				bool l = lanes.Contains(-1), c = lanes.Contains(0), r = lanes.Contains(1);
				bool wantLeft = c && !l, wantRight = c && !r;
				if (wantLeft != left) Do((left = wantLeft) ? "down 1 100 600" : "up 1");
				if (wantRight != right) Do((right = wantRight) ? "down 2 600 600" : "up 2");
			}
			Do("wait 0.0167");
		}
	}

	/// <summary>Starts a game and holds still (or the fingers given) until a stone hits.</summary>
	public string Die(int score = -1, params string[] hold) {
		string printed = Do("click BtnPlay", "wait 1") + Do(hold);
		if (score >= 0) Game._score = score;
		for (int i = 0; i < 20 && Game._gameStatus != GameStatus.Over; i++) printed += Do("wait 0.5");
		Assert.Equal(GameStatus.Over, Game._gameStatus);
		return printed;
	}

	public void Dispose() {
		Console.SetOut(console);
		Console.SetError(errors);
		File.Delete(prefs);
		Assert.Equal("", failures.ToString());
	}
}
