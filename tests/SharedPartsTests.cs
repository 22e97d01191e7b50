/*
 * Exercises shared runtime parts through a GameHost that loads a scene and runs text commands: the
 * sound manager's SE pool, mute, on/off and fade behaviour, save-data debug commands, the start
 * text and tap effects, achievement and leaderboard reporting, conversion sending, recording
 * across scene loads, and the Otameshi scene. Each test builds a fresh host and drives it with Run
 * or the Do helper. It then checks captured console output through Out and Count, the "prefs" dump
 * of saved keys, or live Unity objects. The Sound and Title helpers look up objects in whatever
 * scene is loaded, so they only work after a host exists.
 */
using System.Linq;
using Garvevik;
using Host;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using Xunit;
using static TestHelpers;

public class SharedPartsTests
{
	/// <summary>
	/// Splitting on the part gives one more piece than there are non-overlapping occurrences:
	/// "xa-xa" split on "xa" gives three pieces, so the count is 2.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	static MySampleSoundManager Sound { get { return MySampleSoundManager.Instance; } }

	/// <summary>
	/// SE sources match only while playing, but names starting with "bgm" match even when stopped
	/// or paused, so a muted, faded or paused BGM can still be found; First throws when nothing
	/// matches.
	/// </summary>
	static AudioSource Source(string clip) { return Sound.GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == clip && (s.isPlaying || clip.StartsWith("bgm"))); }

	/// <summary>
	/// Looked up by object name on every use, so it always resolves against the currently loaded
	/// scene.
	/// </summary>
	static TitleManager Title { get { return GameObject.Find("TitleManager").GetComponent<TitleManager>(); } }

	[Fact]
	public void SoundButtonPressSoundsOnceAndItsMuteKeepsTheBgmRunningWithoutRestart()
	{
		GameHost host = new GameHost("Title");
		host.Run("wait 1");
		AudioSource bgm = Source("bgm00_title");
		// The first press plays the button SE exactly once and mutes the whole listener.
		Assert.Equal(1, Count(Do(host, "click SoundButton"), "[Audio] play se00_button_yes"));
		Assert.Equal(0f, AudioListener.volume);
		// The BGM's playback time is recorded so a later check can tell a continued track from a
		// restarted one.
		float time = bgm.time;
		string printed = Do(host, "wait 0.5", "click SoundButton");
		Assert.Equal(1, Count(printed, "[Audio] play se00_button_yes"));
		// Both presses' sounds are expected to play at once, so the second press took its own
		// pooled source.
		Assert.Equal(2, Sound.seSources.Count(s => s.isPlaying));
		Assert.Equal(1f, AudioListener.volume);
		// Asking for the BGM index that is already playing must print no play line and leave the
		// source running; its time moving past the recorded time plus 0.5 s shows it was not
		// restarted.
		printed += Out(() => Sound.PlayBGM(0));
		Assert.DoesNotContain("bgm00_title", printed);
		Assert.True(bgm.isPlaying && bgm.volume == 1f && bgm.time > time + 0.5f);
		// Paused, the same BGM asked again plays.
		Sound.PauseBGM(0);
		Assert.Contains("bgm00_title", Out(() => Sound.PlayBGM(0)));
		// Engine.errors collects logged errors, so an empty list means the sequence raised none.
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void SePoolCapsSourcesAtFiftyReusesFinishedOnesAndSkipsACopyOnceMoreThanFivePlay()
	{
		GameHost host = new GameHost("Title");
		string printed = Out(() =>
		{
			// 36 requests, seven frames, then 15 more makes 51 requests against a cap of 50
			// sources, so exactly one is expected not to play.
			for (int i = 0; i < 36; i++) Sound.PlaySE(i);
			host.Frames(7);
			for (int i = 0; i < 15; i++) Sound.PlaySE(i);
		});
		Assert.Equal(50, Count(printed, "[Audio] play"));
		Assert.Equal(50, Sound.seSources.Count);
		// Clip 7 is requested in both loops, and only one of those two requests prints a play
		// line.
		Assert.Equal(1, Count(printed, "se07_battle_button"));
		// Waiting lets the earlier SEs finish so their sources count as free for reuse.
		host.Run("wait 1.1");
		printed = Out(() =>
		{
			for (int i = 0; i < 7; i++)
			{
				Sound.PlaySE(2);
				host.Frames(7);
			}
		});
		// The sixth copy plays, the seventh does not.
		Assert.Equal(6, Count(printed, "[Audio] play se02_popup"));
		// The pool stays at 50 after seven more plays, so finished sources were reused rather than
		// added.
		Assert.Equal(50, Sound.seSources.Count);
		// A manager with SE clips and no BGM plays its SE.
		new GameHost("Otameshi");
		// The object is built inactive so the clip list can be filled before Unity runs the new
		// component's Awake on activation.
		GameObject go = Build.Inactive(Build.Go("MySampleSoundManager"));
		MySampleSoundManager sound = go.AddComponent<MySampleSoundManager>();
		sound.seClip.Add(Host.Scenes.Common.ClipHolder(go.transform, "se00_button_yes", "se00_button_yes"));
		go.SetActive(true);
		Assert.Contains("[Audio] play se00_button_yes", Out(() => sound.PlaySE(0)));
	}

	[Fact]
	public void SeOffPlaysNewSeSilentlyAndBgmOffSilencesThePlayingBgmUntilBackOn()
	{
		GameHost host = new GameHost("Title");
		// With SE turned off, a new SE still plays (Source finds it only while playing) but at
		// volume 0.
		Do(host, "wait 1", "send MySampleSoundManager TurnSEOnOff", "send MySampleSoundManager PlaySE 2");
		Assert.Equal(0f, Source("se02_popup").volume);
		Do(host, "send MySampleSoundManager TurnSEOnOff", "send MySampleSoundManager PlaySE 3");
		Assert.Equal(1f, Source("se03_form_set").volume);
		AudioSource bgm = Source("bgm00_title");
		host.Run("send MySampleSoundManager TurnBGMOnOff");
		Assert.True(bgm.isPlaying && bgm.volume == 0f);
		// The BGM volume is changed while BGM is off; turning BGM back on must apply that value to
		// the playing track and to the other BGM source as well.
		Sound.volume.BGM = 0.7f;
		host.Run("send MySampleSoundManager TurnBGMOnOff");
		Assert.Equal(0.7f, bgm.volume);
		Assert.Equal(0.7f, Source("bgm01_battle").volume);
	}

	[Fact]
	public void FadeBgmToRunsLinearlyAcrossASceneLoadToExactlyItsTargetAndZeroTimeJumps()
	{
		GameHost host = new GameHost("Title");
		// One second into the scene-change fade the title BGM is expected near half volume, then
		// exactly 0 after another 1.1 s while still playing and still counted as index 0.
		Do(host, "wait 1", "send SceanManager FromStageSelect2Opening", "wait 1");
		AudioSource bgm = Source("bgm00_title");
		Assert.Equal("Opening", Application.loadedLevelName);
		Assert.InRange(bgm.volume, 0.45f, 0.55f);
		host.Run("wait 1.1");
		Assert.True(bgm.isPlaying && bgm.volume == 0f);
		Assert.Equal(0, Sound.BGMIndexInPlaying);
		// A zero duration sets the target volume at once instead of fading.
		Sound.FadeBGMTo(0.8f, 0f);
		Assert.Equal(0.8f, bgm.volume);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void PowerUpAndDeleteUserAndUuidBySendKeepTheMapPositionAndDebugPowerUpIsFlagged()
	{
		// The save action seeds data before the scene loads, so the commands below start from
		// stage clear 3, map position 4 and a set user id.
		GameHost host = new GameHost("Title", save: () => { MySavedataManager.stageClear1 = 3; MySavedataManager.charaPosInMap = 4; SaveDataManager.user_id = "123"; });
		Assert.Contains("GARVEVIK_UUID", host.Run("prefs"));
		string prefs = Do(host, "send DataInitializer PowerUp", "send DataInitializer DeleteUserAndUUID", "send DebugManager SetPowerUp", "prefs");
		// PowerUp is expected to write 7 to all 15 stage clear keys and release units 2 to 9.
		for (int i = 1; i <= 15; i++) Assert.Contains("SYSTEM_STAGE" + i + "_CLEAR_KEY = 7\n", prefs);
		for (int i = 2; i <= 9; i++) Assert.Contains("SYSTEM_UNIT_RELEASE" + i + " = 1\n", prefs);
		// The map position keeps its seeded value of 4 through the commands.
		foreach (string saved in new[] { "SYSTEM_EXP_KEY = 9999999", "SYSTEM_CURRENT_STAGE_KEY = 0", "SYSTEM_CHARA_POSITION = 4", "SYSTEM_TUTORIAL_FLAG_KEY = 99", "SYSTEM_PARTY_TUTORIAL = 1" })
		{
			Assert.Contains(saved + "\n", prefs);
		}
		// No key with the uuid's prefix remains after DeleteUserAndUUID.
		Assert.DoesNotContain("GARVEVIK_", prefs);
		Assert.True(DebugManager.Instance.IsPowerUp);
	}

	[Fact]
	public void StartTextBlinksAndATapOrAButtonPressMakesItsEffectGoneAfterHalfASecond()
	{
		GameHost host = new GameHost("Title");
		Text start = GameObject.Find("Canvas/TapToStart/StartText").GetComponent<Text>();
		float alpha = start.color.a;
		host.Run("frames 3");
		// Three frames are enough for the blinking start text to change its alpha.
		Assert.NotEqual(alpha, start.color.a);
		// A plain tap spawns only the plain tap effect.
		string shown = Do(host, "tap 960 540", "show");
		Assert.Contains("\nTapEffect(Clone) sprite=tap_effect at (0, 0, -5)\n", shown);
		Assert.DoesNotContain("ButtonTapEffect", shown);
		// The effect is still present after 0.4 s and gone after 0.5 s.
		Assert.Contains("TapEffect(Clone)", Do(host, "wait 0.4", "show"));
		Assert.DoesNotContain("TapEffect(Clone)", Do(host, "wait 0.1", "show"));
		// A press on a button spawns the button effect in place of the plain one.
		shown = Do(host, "click OptionButton", "show");
		Assert.Contains("\nButtonTapEffect(Clone) sprite=button_tap_effect at (4.28, -2.46, -5)\n", shown);
		Assert.DoesNotContain("\nTapEffect(Clone)", shown);
		Assert.DoesNotContain("TapEffect(Clone)", Do(host, "wait 0.5", "show"));
	}

	[Fact]
	public void OpenAllAchievementsIsSentAtTheNextSignInAndScoresRegisterOnlyWhenSignedIn()
	{
		GameHost host = new GameHost("Title");
		// Before sign-in, opening all achievements only saves their flags and the score goes
		// nowhere.
		LeaderBoardRankingManager.OpenAllAchievements();
		LeaderBoardRankingManager.LeaderBoardRegister(5);
		Assert.Contains("ACHIEVEMENT_21 = 1", host.Run("prefs"));
		Assert.Empty(Social.Achievements);
		Assert.Empty(Social.Scores);
		host.Run("click GoogleButton");
		// At sign-in every achievement id is reported, in the order of
		// GooglePlayManager.achievementID.
		Assert.Equal(GooglePlayManager.achievementID, Social.Achievements.Select(a => a.id));
		LeaderBoardRankingManager.LeaderBoardRegister(12);
		// Scores holds leaderboard id and value pairs; the score of 5 registered before sign-in
		// was not kept for later.
		Assert.Equal(new[] { ("YOUR_LEADERBOARD_ID", 12L) }, Social.Scores);
	}

	[Fact]
	public void GameCenterSignInResendsSavedAchievementsWithoutBannersAndRegisteringShowsOne()
	{
		GameHost host = new GameHost("Title", save: () => SaveDataManager.SetInt("ACHIEVEMENT_2", 1));
		Social.Active = new GameCenterPlatform();
		// Game Center sign-in authenticates and then re-reports each saved achievement, with no
		// banner line.
		string printed = Out(() => IOSGameCenterManager.SignIn(Title.onConnectPanel, Title.completeConnectPanel, Title.failedPanel));
		Assert.Equal("[Social] Authenticate ok\n[Social] ReportProgress YOUR_ACHIEVEMENT_ID_02 100\n", printed);
		// A second sign-in prints nothing, because the platform is already authenticated.
		Assert.Equal("", Out(() => IOSGameCenterManager.SignIn(null, null, null)));
		// A single registration reports with a banner, while OpenAllAchievements prints nothing
		// here and only saves flags.
		printed = Out(() => { IOSGameCenterManager.AchievementRegister(5); IOSGameCenterManager.OpenAllAchievements(); IOSGameCenterManager.LeaderBoardRegister(9); });
		Assert.Equal("[Social] ReportProgress YOUR_ACHIEVEMENT_ID_05 100\n[GameCenter] Banner: achievement YOUR_ACHIEVEMENT_ID_05 completed\n[Social] ReportScore 9 to YOUR_LEADERBOARD_ID\n", printed);
		// The prefs dump is sorted by key as text, which puts ACHIEVEMENT_10 right after
		// ACHIEVEMENT_1.
		Assert.Contains("ACHIEVEMENT_1 = 1\nACHIEVEMENT_10 = 1", host.Run("prefs"));
	}

	[Fact]
	public void GameCenterBoardsShowTheFailedPanelWhenSignInFailsAndSignInOnlyOnce()
	{
		GameHost host = new GameHost("Title");
		Social.Active = new GameCenterPlatform();
		// Makes the next authentication fail, so opening a board must show the failed panel and no
		// connecting panel.
		host.Run("signin fail");
		IOSGameCenterManager.ShowLeaderBoard(Title.onConnectPanel, Title.completeConnectPanel, Title.failedPanel);
		string shown = Do(host, "show");
		Assert.Contains("Canvas/FailedPanel image", shown);
		Assert.DoesNotContain("ConnectingPanel", shown);
		host.Run("click FailedMainPanel/CloseButton");
		host.Run("signin ok");
		string printed = Out(() =>
		{
			IOSGameCenterManager.ShowAchievement(Title.onConnectPanel, Title.completeConnectPanel, Title.failedPanel);
			IOSGameCenterManager.ShowLeaderBoard(Title.onConnectPanel, Title.completeConnectPanel, Title.failedPanel);
		});
		// After a successful sign-in both boards open with a single Authenticate line between
		// them.
		Assert.Equal("[Social] Authenticate ok\n[Social] ShowAchievementsUI\n[Social] ShowLeaderboardUI\n", printed);
		Assert.DoesNotContain("FailedPanel", Do(host, "show"));
	}

	[Fact]
	public void ConversionIsSentOnlyOnIPhoneAndTheOmotenashiFlagIsSetOncePerRunWithAUuid()
	{
		GameHost host = new GameHost("Title");
		// Engine.platform is static, so the finally block resets it for the other tests.
		try
		{
			Assert.Contains("GARVEVIK_UUID = ", host.Run("prefs"));
			string uuid = SaveDataManager.uuid;
			Assert.True(Helper.omotenashiConversionSent);
			// Pausing and resuming on Android sends no conversion.
			Assert.DoesNotContain("Zucks", Do(host, "pause 1", "pause 0"));
			UnityEngine.Engine.platform = RuntimePlatform.IPhonePlayer;
			// On iPhone one pause and resume pair is expected to print the conversion line twice.
			Assert.Equal(2, Count(Do(host, "pause 1", "pause 0"), "[Zucks] Conversion event=YOUR_EVENT_KEY account=YOUR_ACCOUNT_KEY\n"));
			// Reloading Title keeps the saved uuid and the flag already set.
			host.Run("load Title");
			Assert.Equal(uuid, SaveDataManager.uuid);
			Assert.True(Helper.omotenashiConversionSent);
		}
		finally { UnityEngine.Engine.platform = RuntimePlatform.Android; }
	}

	[Fact]
	public void RecordingIsPausedWhileASceneLoadsAndResumedAfter()
	{
		GameHost host = new GameHost("KamcordTest");
		// Without recording, scene loads print nothing from the recorder.
		Assert.DoesNotContain("Lobi", Do(host, "wait 1.1", "load KamcordTest", "wait 1.1"));
		host.Run("click Canvas/PauseMenu/RecordButton");
		// While recording, a scene load pauses the recording before it and resumes it after,
		// leaving it recording and unpaused.
		Assert.Equal("[Lobi] Pause\n[Lobi] Resume\n", Do(host, "load KamcordTest"));
		Assert.True(LobiManager.IsRecording() && !LobiManager.IsPaused());
	}

	[Fact]
	public void OtameshiShowsTheSavedStagePansTheCameraAgainstTheFingerHidesDebugAndRaisesExp()
	{
		// The saved current stage, 5 here, is what the panel text shows.
		GameHost host = new GameHost("Otameshi", save: () => MySavedataManager.currentStage = 5);
		string shown = host.Run("show");
		Assert.Contains("Canvas/Panel/Text text=\"バトル(ステージ5)\"", shown);
		Assert.DoesNotContain("DEBUG", shown);
		// Dragging left and down from the screen centre moves the camera the other way, to the
		// expected position.
		Assert.Contains("Main Camera camera at (2.78, 0.43, -10)", Do(host, "drag 960 540 700 500", "show"));
		int exp = MySavedataManager.exp;
		host.Run("wait 1");
		// About a second in this scene is expected to add 80 to 100 experience.
		Assert.InRange((int)MySavedataManager.exp, exp + 80, exp + 100);
		Assert.Empty(UnityEngine.Engine.errors);
	}
}
