/*
 * Checks game rules directly on the scene the Play harness builds: speed, count and interval by
 * score, the flying multiplier, the coin balance limits and the background's speed ramp.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, in the scene the start builds.</summary>
public class RuleTests {
	[Fact]
	public void SpeedStepsByTheTableThenByEightAndFlyingMultipliesIt() {
		using (var p = new Play("GuideKey=true")) {
			Game game = Play.Game;
			// Scores and expected speeds pair by index; from 130 to 150 the speed rises by 16,
			// eight per ten points.
			int[] scores = { 0, 9, 10, 30, 130, 150 };
			float[] speeds = { 900, 900, 930, 1020, 1650, 1666 };
			for (int i = 0; i < scores.Length; i++) {
				game._score = scores[i];
				Assert.Equal(speeds[i], game.GetSpeed());
			}
			game._score = 23;
			Assert.Equal(7, game.GetLeftCount());
			Assert.Equal(900, game.GetInterval());
			game._score = 100;
			Assert.Equal(10, game.GetLeftCount());
			Assert.Equal(1000, game.GetInterval());
			p.Do("click BtnPlay", "wait 1");
			game._score = 30;
			game.Fly(false);
			// At score 30 the base speed is 1020, so Fly(false) expects three times it and
			// Fly(true) four times.
			Assert.Equal(3060, game.GetSpeed());
			game.Fly(true);
			Assert.Equal(4080, game.GetSpeed());
			game.OverFly();
			p.Do("wait 1.1");
			Assert.Equal(1020, game.objBGLayer.GetComponent<MoveBG>().speed);
		}
	}

	[Fact]
	public void CoinsCannotBeSpentPastTheBalanceOrNegatively() {
		using (var p = new Play()) {
			// A Play with no saved prefs starts at a balance of exactly 500.
			Assert.False(Scene.gameManager.CostCoin(501));
			Assert.False(Scene.gameManager.CostCoin(-5));
			Assert.True(Scene.gameManager.CostCoin(500));
			Assert.Equal(0, p.Coins);
		}
	}

	[Fact]
	public void BackgroundSpeedsUpToItsTargetWithoutOvershooting() {
		using (var p = new Play()) {
			MoveBG bg = Play.Game.objBGLayer.GetComponent<MoveBG>();
			bg.StartMove(900);
			bg.SpeedUpTo(930, 1);
			p.Do("wait 0.5");
			// Halfway through a one-second ramp from 900 to 930, the speed should be near 915.
			Assert.InRange(bg.speed, 910, 920);
			p.Do("wait 1");
			Assert.Equal(930, bg.speed);
			// The same call also lowers the speed.
			bg.SpeedUpTo(600, 0.5f);
			p.Do("wait 1");
			Assert.Equal(600, bg.speed);
		}
	}
}
