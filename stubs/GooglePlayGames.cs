// Stand-in for the Google Play Games service, written from what the scripts call: sign-in answers
// with a local player; reported scores and achievements are kept and printed when shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled;
		Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
		List<string> achievements = new List<string>();

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config) { instance = new PlayGamesPlatform(); }

		/// <summary>Makes this Social's active platform.</summary>
		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			Debug.Log("play games: activated");
			return Instance;
		}

		/// <summary>
		/// Always answers true at once, unlike the real platform, which signs in through Google
		/// Play and can report failure.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			Debug.Log("play games: signed in as the local player");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!boards.ContainsKey(board)) boards[board] = new List<long>();
			boards[board].Add(score);
			Debug.Log("play games: score " + score + " reported to " + board);
			callback(true);
		}

		public void ReportProgress(string achievement, double progress, Action<bool> callback) {
			if (!achievements.Contains(achievement)) achievements.Add(achievement);
			Debug.Log("play games: achievement " + achievement + " at " + progress);
			callback(true);
		}

		/// <summary>
		/// Prints the scores kept here instead of opening the Play Games leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI(string board) {
			Debug.Log("play games: leaderboard " + board + ": " + (boards.ContainsKey(board) ? string.Join(", ", boards[board]) : "no scores"));
		}

		public void ShowAchievementsUI() {
			Debug.Log("play games: achievements: " + (achievements.Count > 0 ? string.Join(", ", achievements) : "none"));
		}
	}
}
