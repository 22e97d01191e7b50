/*
 * Drives the sample scene's on-screen GUI menu through the host: gui presses a button by its
 * label, show prints the screen, and dialog answers the open dialog. Start loads the scene with an
 * optional save callback and runs two frames. Bgm finds the sound manager's audio source by its
 * clip. The tests walk each numbered menu and its back button, then finish with the back key and a
 * scene reload through the fade manager.
 */
using System;
using System.Linq;
using Garvevik;
using Host;
using UnityEngine;
using Xunit;
using static TestHelpers;

public class SampleSceneTests
{
	/// <summary>
	/// Two frames let the scene start up before a test inspects it, including sign-up when no user
	/// id is saved.
	/// </summary>
	static GameHost Start(Action save = null)
	{
		GameHost host = new GameHost("SampleScene", save: save);
		host.Run("frames 2");
		return host;
	}

	static AudioSource Bgm(string clip)
	{
		// First throws when no source on the manager holds that clip, so a missing track fails the
		// test.
		return GameObject.Find("MySampleSoundManager").GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == clip);
	}

	[Fact]
	public void StartShowsVersionsTopMenuAndSignsUpOnlyWithoutSavedId()
	{
		GameHost host = Start();
		string shown = Do(host, "wait 0.6", "show");
		Assert.Contains("GarvevikFWVerText guitext=\"v1.0.3 42\"", shown);
		Assert.Contains("AppVerText guitext=\"Version:1.0.0\"", shown);
		// With no saved id, the first sign-up gets 100000001 and stores it in the prefs; a later
		// Sign Up in the server menu gets 100000002.
		Assert.Contains("IDText guitext=\"100000001\"", shown);
		Assert.Contains("CursorParticle sprite=cursor_particle", shown);
		Assert.DoesNotContain("CursorAnim", shown);
		Assert.Contains("[Button] 1 DebugLog\n[Button] 2 Dialog\n[Button] 3 Change Effect\n[Button] 4 Sound\n[Button] 5 SNSShare\n" +
			"[Button] 6 GameCenter\n[Button] 7 ServerAPI\n[Button] 8 Battery\n[Button] 9 Kamcord\n", shown);
		Assert.Contains("[Label] FPS: 60", shown);
		Assert.Contains("GARVEVIK_USER_ID = 100000001", host.Run("prefs"));

		// A saved id of 777 skips sign-up, and that id is the one shown.
		host = new GameHost("SampleScene", save: () => SaveDataManager.user_id = "777");
		Assert.DoesNotContain("SignUp", Do(host, "frames 2"));
		Assert.Contains("IDText guitext=\"777\"", host.Run("show"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void DebugLogMenuShowsTheNewestTwentyLinesClearsAndHidesTheOnScreenLog()
	{
		GameHost host = Start();
		string shown = Do(host, "gui 1 DebugLog", "gui Log Test", "show");
		Assert.Contains("[Button] <Back\n[Button] Log Test\n[Button] Log Clear\n[Button] Log On\n", shown);
		Assert.Contains("[Label] Log Normal Test\n[Label] Log Warning Test\n[Label] Log Error Test\n", shown);
		// Seven presses log three lines each, 21 in all, and only the newest 20 are kept.
		for (int i = 0; i < 6; i++) host.Run("gui Log Test");
		string[] labels = host.Run("show").Split('\n').Where(l => l.Contains(" Test")).ToArray();
		Assert.Equal(21, labels.Length); // 20 log lines and the Log Test button
		// labels[0] is the Log Test button, so labels[1] is the oldest kept line. The first Normal
		// line has dropped out, which leaves its Warning line first.
		Assert.Equal("[Label] Log Warning Test", labels[1]);
		// Log On hides the log lines and relabels its button Log Off.
		shown = Do(host, "gui Log On", "show");
		Assert.Contains("[Button] Log Off", shown);
		Assert.DoesNotContain("Log Normal Test", shown);
		shown = Do(host, "gui Log Clear", "gui Log Off", "show");
		Assert.Contains("[Button] Log On", shown);
		// Once the button's own text is removed, no log line may remain after Clear.
		Assert.DoesNotContain("Test", shown.Replace("[Button] Log Test", ""));
		Assert.Contains("[Button] 1 DebugLog", Do(host, "gui <Back", "show"));
	}

	[Fact]
	public void DialogMenuOpensDialogsAndTheCallbackGetsTheAnswer()
	{
		GameHost host = Start();
		Assert.Contains("[Dialog] \"Title\": Text Msg ! [OK]", Do(host, "gui 2 Dialog", "gui Dialog", "show"));
		// Answer 1 closes the first dialog; the second dialog's answer 0 reaches the callback as
		// param 0.
		Do(host, "dialog 1");
		Assert.Contains("[Dialog] \"Title\": Text Msg ! And callback. [OK/Cancel]", Do(host, "gui Dialog 2", "show"));
		Assert.Contains("CallbackNative param = 0", Do(host, "dialog 0"));
	}

	[Fact]
	public void ChangeEffectSwitchesBetweenParticleAndAnimation()
	{
		GameHost host = Start();
		Assert.Contains("[Button] <Back\n[Button] Effect Particle\n", Do(host, "gui 3 Change Effect", "show"));
		string shown = Do(host, "gui Effect Particle", "show");
		Assert.Contains("CursorAnim sprite=cursor_anim", shown);
		Assert.DoesNotContain("CursorParticle", shown);
		Assert.Contains("[Button] Effect Animation", shown);
		Assert.Contains("CursorParticle sprite=cursor_particle", Do(host, "gui Effect Animation", "show"));
	}

	[Fact]
	public void SoundMenuPlaysStopsAndFadesBgmPlaysSeAndTurnsThemOff()
	{
		GameHost host = Start();
		Assert.Contains("[Audio] play sample_bgm01", Do(host, "gui 4 Sound", "gui BGM"));
		Assert.True(Bgm("sample_bgm01").isPlaying);
		// Forty-five frames into the fade-out the volume is about 0.1; fifty frames of fade-in
		// bring it back to exactly 1.
		Do(host, "gui FadeOut BGM", "frames 45");
		Assert.InRange(Bgm("sample_bgm01").volume, 0.05f, 0.15f);
		Do(host, "gui FadeIn BGM", "frames 50");
		Assert.Equal(1f, Bgm("sample_bgm01").volume);
		Do(host, "gui BGM2");
		Assert.False(Bgm("sample_bgm01").isPlaying);
		Assert.True(Bgm("sample_bgm02").isPlaying);
		Do(host, "gui STOP BGM");
		Assert.False(Bgm("sample_bgm02").isPlaying);
		Assert.Equal("[Audio] play sample_se01\n[Audio] play sample_se02\n", Do(host, "gui SE1", "gui SE2"));
		// The first ON turns BGM off, so its label reads False and its button OFF; pressing BGM
		// then still starts the track, at volume 0. The next ON, now the only one left, turns SE
		// off.
		string shown = Do(host, "gui ON", "show");
		Assert.Contains("[Label] BGM = False\n[Button] OFF\n[Label]  SE = True\n[Button] ON\n", shown);
		Do(host, "gui BGM");
		Assert.True(Bgm("sample_bgm01").isPlaying);
		Assert.Equal(0f, Bgm("sample_bgm01").volume);
		Assert.Contains("[Label]  SE = False\n[Button] OFF\n", Do(host, "gui ON", "show"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void SnsShareMenuOpensTheEightShares()
	{
		GameHost host = Start();
		string[] labels = { "Tweet", "TwitterSS", "TwitterImg", "LINE", "LINESS", "LineImg", "Google", "GoogleSS" };
		// The menu command comes first, then one gui press for each share label.
		string printed = Do(host, new[] { "gui 5 SNSShare" }.Concat(labels.Select(l => "gui " + l)).ToArray());
		// Splitting on the tag gives one more piece than there are tags, so eight shares give nine
		// pieces.
		Assert.Equal(8, printed.Split("[SNSShare]").Length - 1);
		Assert.Contains("[SNSShare] Twitter text=\"twitter\" url=http://twitter.com/ tags=\"dortedor,garvevik\" image=(screenshot)", printed);
		Assert.Contains("[SNSShare] LINE image=TestShareResourcesImgToTwitter\n", printed);
		Assert.Contains("[SNSShare] GooglePlus text=\"google\" url=http://www.google.co.jp/ image=(screenshot)", printed);
	}

	[Fact]
	public void GameCenterMenuLogsInShowsBoardsReportsAndLogsOut()
	{
		GameHost host = Start();
		Assert.Contains("[Label] isLogin = False", Do(host, "gui 6 GameCenter", "show"));
		// Achievement 01 is reported twice, and both reports are kept.
		string printed = Do(host, "gui LeadrBoard CB", "gui Achievements CB", "gui Report Socre with CB", "gui Report Achievement", "gui Report Achiev with CB", "gui Report Achiev with CB");
		Assert.Contains("[Social] Authenticate ok\nSocialManager Login success\n[Social] ShowLeaderboardUI\n", printed);
		// Authentication appears once across all six presses.
		Assert.Single(printed.Split("Authenticate").Skip(1));
		Assert.Contains("[Social] ShowAchievementsUI", printed);
		Assert.Contains("Score reported(This msg is from out side CB)", printed);
		Assert.Equal(new[] { ("sample_leaderboard00", 1L) }, Social.Scores);
		Assert.Equal(new[] { "sample_achievement00", "sample_achievement01", "sample_achievement01" }, Social.Achievements.Select(a => a.id));
		Assert.Contains("[Label] isLogin = True", Do(host, "show"));
		Assert.Contains("[Label] isLogin = False", Do(host, "gui LogOut", "show"));
		Assert.Contains("[Label] isLogin = True", Do(host, "gui Login", "show"));
	}

	[Fact]
	public void GameCenterWithoutSignInShowsNothingAndReportsFail()
	{
		GameHost host = Start();
		// With signin fail, the menu's failures go both to the output and to labels drawn under
		// the Log button.
		string printed = Do(host, "signin fail", "gui 6 GameCenter", "gui LeadrBoard CB", "gui AchievLoginCheck", "gui Report Socre", "gui Log", "show");
		Assert.Contains("FAILED to login CANT show leaderboard !!!", printed);
		Assert.Contains("SocialManager not logged in", printed);
		Assert.DoesNotContain("ShowLeaderboardUI", printed);
		Assert.Contains("[Social] ReportScore 1 to sample_leaderboard00: not signed in", printed);
		Assert.Contains("[Label] isLogin = False\n[Button] Log\n", printed);
		Assert.Contains("[Label] FAILED to login CANT show leaderboard !!!\n", printed);
		Assert.Contains("[Label] SocialManager ReportScore sample_leaderboard00 1 failed\n[Label] isLogin = False\n", printed);
		// The failed report records no score.
		Assert.Empty(Social.Scores);
	}

	[Fact]
	public void ServerApiMenuSignsUpShowsAnswersRefusesPaymentsAndDeletesTheSave()
	{
		GameHost host = Start();
		Assert.Contains("IDText guitext=\"100000002\"", Do(host, "gui 7 ServerAPI", "gui Sign Up", "show"));
		// The StageRetry answer is shown whole, as JSON, in a success dialog.
		Assert.Contains("[Dialog] \"Sucess JSON\": {\"result_code\":0,\"stage\":2,\"price\":10}", Do(host, "gui StageRetry", "show"));
		Do(host, "dialog 1");
		// Each payment step is refused with the same unpaid-item error, and its dialog is closed
		// before the next step.
		foreach (string pay in new[] { "PaymentStart", "PaymentCancel", "PaymentFinish" })
		{
			Assert.Contains("[Dialog] \"Error\": Payment refused: garvevik_chogefw2_vmoney_000000 is unpaid [OK]", Do(host, "gui " + pay, "show"));
			Do(host, "dialog 1");
		}
		// The two server error setups differ only in their second number. With the first,
		// StatusCheck offers update or cancel, and the first answer opens the store link; with the
		// second, a single-button error shows the message.
		Assert.Contains("[Dialog] \"\": 更新があります [更新/キャンセル]", Do(host, "server error 0 1 更新があります", "gui StatusCheck", "show"));
		Assert.Contains("[Application] OpenURL https://store.example/app", Do(host, "dialog 1"));
		Assert.Contains("[Dialog] \"Error\": 停止中 [OK]", Do(host, "server error 0 0 停止中", "gui StatusCheck", "show"));
		Do(host, "dialog 1");
		Do(host, "gui Hight Score++", "gui Hight Score++");
		Assert.Contains("SAMPLE_HIGH_SCORE = 2", host.Run("prefs"));
		// Delete clears both the high score and the user id from the prefs, and the id text goes
		// blank.
		Assert.Contains("IDText guitext=\"\"", Do(host, "gui Delete Highscore", "show"));
		Assert.DoesNotContain("SAMPLE_HIGH_SCORE", host.Run("prefs"));
		Assert.DoesNotContain("GARVEVIK_USER_ID", host.Run("prefs"));
	}

	[Fact]
	public void BatteryMenuLogsTheBatteryState()
	{
		GameHost host = Start();
		Assert.Contains("GetBatteryState Full  GetBatteryLevel 100", Do(host, "gui 8 Battery", "gui GetBattery"));
		Assert.Contains("[Button] 1 DebugLog", Do(host, "gui <Back", "show"));
	}

	[Fact]
	public void KamcordLoadsTheRecordingMenuWhoseButtonsFollowTheRecording()
	{
		GameHost host = Start();
		// The menu loads the recording scene, and 1.1 seconds lets it appear.
		Do(host, "gui 9 Kamcord", "wait 1.1");
		string shown = host.Run("show");
		Assert.StartsWith("== KamcordTest", shown);
		// Before any recording, Stop is greyed to (0.78, 0.78, 0.78, 0.5) and StopShare shows
		// nothing.
		Assert.Contains("Canvas/PauseMenu/StopButton image=- color=(0.78, 0.78, 0.78, 0.5) [button]", shown);
		Assert.DoesNotContain("ShowView", Do(host, "click Canvas/PauseMenu/StopShareButton"));
		Assert.Contains("[Lobi] StartRecording", Do(host, "click Canvas/PauseMenu/RecordButton"));
		// Recording mutes the listener, and Stop brings its volume back to 1.
		Assert.Equal(0f, AudioListener.volume);
		shown = host.Run("show");
		Assert.Contains("RecordButton image=- color=(0.78, 0.78, 0.78, 0.5)", shown);
		Assert.Contains("ShareButton image=- color=(0.78, 0.78, 0.78, 0.5)", shown);
		Assert.Contains("StopButton image=- [button]", shown);
		// While recording, Record and Share print nothing.
		Assert.Equal("", Do(host, "click Canvas/PauseMenu/RecordButton", "click Canvas/PauseMenu/ShareButton"));
		Assert.Equal("[Lobi] StopRecording\n", Do(host, "click Canvas/PauseMenu/StopButton"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("[Lobi] ShowView", Do(host, "click Canvas/PauseMenu/ShareButton"));
		// StopShare during a recording stops it first, then shows the view.
		Assert.Contains("[Lobi] StopRecording\n[Lobi] ShowView", Do(host, "click Canvas/PauseMenu/RecordButton", "click Canvas/PauseMenu/StopShareButton"));
	}

	[Fact]
	public void BackKeyAsksAndQuitsOnlyOnYes()
	{
		GameHost host = Start();
		Assert.Contains("[Dialog] \"Quit Game ?\":  [OK/Cancel]", Do(host, "key Escape", "show"));
		// Answer 0 leaves the game running; answer 1 quits.
		Do(host, "dialog 0");
		Assert.False(host.Quit);
		Do(host, "key Escape", "dialog 1");
		Assert.True(host.Quit);
	}

	[Fact]
	public void FadeDebugListReloadsSampleSceneKeepingOneSoundManagerAndItsBgm()
	{
		GameHost host = Start();
		Do(host, "gui 4 Sound", "gui BGM", "gui <Back");
		// During the fade the debug box is hidden and a block panel covers the screen. The scene
		// inits after about a second, and the box returns 0.15 seconds later.
		string shown = Do(host, "gui Load Level", "show");
		Assert.DoesNotContain("Fade Manager(Debug Mode)", shown);
		Assert.Contains("FadeCanvas/BlockPanel", shown);
		Assert.Contains("SampleScene Init", Do(host, "wait 1.05"));
		shown = Do(host, "wait 0.15", "show");
		Assert.Contains("[Box] Fade Manager(Debug Mode)\n[Label] Current Scene : SampleScene\n[Button] Load Level\n[Label] SampleScene\n[Button] 1 DebugLog", shown);
		Assert.DoesNotContain("BlockPanel", shown);
		// After the reload there is still exactly one sound manager and one fade manager, the
		// first track plays on and the id is unchanged; the remaining manager also still switches
		// tracks.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MySampleSoundManager>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<FadeManager>());
		Assert.True(Bgm("sample_bgm01").isPlaying);
		Assert.Contains("IDText guitext=\"100000001\"", shown);
		Do(host, "gui 4 Sound", "gui BGM2");
		Assert.True(Bgm("sample_bgm02").isPlaying);
		Assert.Empty(UnityEngine.Engine.errors);
	}
}
