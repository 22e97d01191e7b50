// Stand-in for the iOS GameKit achievement helper: reports through Social.ReportProgress and prints
// the completion banner when asked for one.
using System;
using UnityEngine;

public static class GKAchievementReporter
{
	public static void ReportAchievement(string achievementID, float percent, bool showBanner)
	{
		Social.ReportProgress(achievementID, percent, (bool success) =>
		{
			if (success && showBanner && percent >= 100f) Console.WriteLine("[GameCenter] Banner: achievement " + achievementID + " completed");
		});
	}
}
