// Stand-in for the Google Play Games sign-in service: no account and no server. It signs a local player in
// and keeps the best score of each leaderboard.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	/// <summary>
	/// The Play Games platform behind Social.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		//The best score reported to each leaderboard.
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		/// <summary>
		/// Makes this the platform that Social hands its calls to.
		/// </summary>
		public static void Activate() {
			Social.Active = Instance;
		}

		/// <summary>
		/// Signs the local player in.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}

		/// <summary>
		/// Keeps the score when it is the board's best.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback) {
			best[board] = Math.Max(score, best.GetValueOrDefault(board));
			callback(true);
		}

		/// <summary>
		/// Prints the board and its best score.
		/// </summary>
		public void ShowLeaderboardUI(string board) {
			Debug.Log("Leaderboard " + board + ": best " + best.GetValueOrDefault(board));
		}
	}
}
