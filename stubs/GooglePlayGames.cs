// Stand-in for the Google Play Games plugin: PlayGamesPlatform is the shared local Social platform
// with the Play Games extras the callers use (Activate, SignOut, leaderboard UI by id).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Activate()
		{
			if (instance == null) instance = new PlayGamesPlatform();
			Social.Active = instance;
			Console.WriteLine("[PlayGames] Activate");
			return instance;
		}

		public void SignOut()
		{
			Console.WriteLine("[PlayGames] SignOut");
			Social.signedIn = false;
		}

		public void ShowLeaderboardUI(string leaderboardId) { Check("ShowLeaderboardUI " + leaderboardId); }

		internal static void Reset() { instance = null; }
	}
}
