/*
 * Wraps Unity's Social API for leaderboards and achievements, logging each result and passing it
 * to an optional callback. isLogin changes only inside the Authenticate callback and in LogOut,
 * which clears the flag without signing out of the platform. The WithLogin variants go through
 * RunWithLogin, which runs the UI call at once when isLogin is true. Otherwise it authenticates
 * first and runs the call only if that succeeds.
 */
using System;
using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// GameCenter / Google Play のログイン、リーダーボードと実績の表示、スコアと実績の送信。
	/// isLogin は最後の Login の結果で、LogOut で false になる。
	/// </summary>
	public class SocialManager : SingletonMonoBehaviour<SocialManager>
	{
		public bool isLogin { get; private set; }

		public void Login(Action<bool> callback = null)
		{
			Social.localUser.Authenticate((bool isSuccessed) => {
				isLogin = isSuccessed;
				Debug.Log("SocialManager Login " + (isSuccessed ? "success" : "failed"));
				if (callback != null)
				{
					callback(isSuccessed);
				}
			});
		}

		public void LogOut()
		{
			isLogin = false;
			Debug.Log("SocialManager LogOut");
		}

		public void ShowLeaderBoard()
		{
			Social.ShowLeaderboardUI();
		}

		/// <summary>ログインしていなければログインしてから表示する。</summary>
		public void ShowLeaderBoardWithLogin()
		{
			RunWithLogin(ShowLeaderBoard);
		}

		public void ShowAchievements()
		{
			Social.ShowAchievementsUI();
		}

		/// <summary>ログインしていなければログインしてから表示する。</summary>
		public void ShowAchievementsWithLogin()
		{
			RunWithLogin(ShowAchievements);
		}

		public void ReportScore(string leaderboardID, long score, Action<bool> callback = null)
		{
			// Unity's ReportScore takes the score before the leaderboard ID, the reverse of this
			// method's parameter order.
			Social.ReportScore(score, leaderboardID, (bool isSuccessed) => {
				Debug.Log("SocialManager ReportScore " + leaderboardID + " " + score + (isSuccessed ? " success" : " failed"));
				if (callback != null)
				{
					callback(isSuccessed);
				}
			});
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback = null)
		{
			Social.ReportProgress(achievementID, progress, (bool isSuccessed) => {
				Debug.Log("SocialManager ReportProgress " + achievementID + " " + progress + (isSuccessed ? " success" : " failed"));
				if (callback != null)
				{
					callback(isSuccessed);
				}
			});
		}

		private void RunWithLogin(Action action)
		{
			// Goes only by the cached flag, so after LogOut this authenticates again even if the
			// platform session is still open.
			if (isLogin)
			{
				action();
				return;
			}
			Login((bool isSuccessed) => {
				if (isSuccessed)
				{
					action();
				}
				else
				{
					Debug.Log("SocialManager not logged in");
				}
			});
		}
	}
}
