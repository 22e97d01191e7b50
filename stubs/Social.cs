// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms, GameCenterPlatform):
// one shared local platform keeps the sign-in flag and the reported scores and achievements.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Host: sign-in fails while this is true (`signin fail`).</summary>
		public static bool SignInFails;
		internal static bool signedIn;
		internal static readonly List<(string board, long score)> scores = new List<(string board, long score)>();
		internal static readonly List<(string id, double progress)> achievements = new List<(string id, double progress)>();

		/// <summary>Scores reported while signed in, oldest first.</summary>
		public static IReadOnlyList<(string board, long score)> Scores { get { return scores; } }

		/// <summary>Achievement progress reported while signed in, oldest first.</summary>
		public static IReadOnlyList<(string id, double progress)> Achievements { get { return achievements; } }

		/// <summary>
		/// Always the local platform here; Unity picks Game Center on iOS and a local platform
		/// elsewhere.
		/// </summary>
		public static ISocialPlatform Active { get; set; } = new Local();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

		internal static void Reset()
		{
			SignInFails = false;
			signedIn = false;
			scores.Clear();
			achievements.Clear();
			Active = new Local();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>The plain local platform; every platform here shares its state on Social.</summary>
	public class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public bool authenticated { get { return Social.signedIn; } }

			/// <summary>
			/// Fails while SignInFails is set; Unity's local platform always lets sign-in succeed.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				Social.signedIn = !Social.SignInFails;
				Console.WriteLine("[Social] Authenticate " + (Social.signedIn ? "ok" : "failed"));
				if (callback != null) callback(Social.signedIn);
			}
		}

		readonly User user = new User();

		public ILocalUser localUser { get { return user; } }

		protected static bool Check(string call)
		{
			Console.WriteLine("[Social] " + call + (Social.signedIn ? "" : ": not signed in"));
			return Social.signedIn;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = Check("ReportScore " + score + " to " + board);
			if (ok) Social.scores.Add((board, score));
			if (callback != null) callback(ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = Check("ReportProgress " + achievementID + " " + progress);
			if (ok) Social.achievements.Add((achievementID, progress));
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI() { Check("ShowAchievementsUI"); }

		public void ShowLeaderboardUI() { Check("ShowLeaderboardUI"); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : Local
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			bool ok = Check("ResetAllAchievements");
			if (ok) Social.achievements.Clear();
			if (callback != null) callback(ok);
		}
	}
}
