/*
 * Drives the title scene through GameHost commands and checks what it prints and shows. The tests
 * cover the ID and version labels, the delayed title music, saved mute and first-run save state,
 * popup panels and the order in which the back key closes them, sign-in for ranking, trophies and
 * Google, sharing, starting the game, and the server status check. Each test builds its own host
 * on the "Title" scene, and the save callback seeds values the scene reads when it starts.
 * Commands such as "signin fail" and "server error" set how a later sign-in or status check
 * answers, so they must run before the click or load that triggers it.
 */
using Garvevik;
using Host;
using UnityEngine;
using Xunit;
using static TestHelpers;

public class TitleTests
{
	/// <summary>
	/// Finds the live TitleManager by its object name so tests can read its tween and panel fields
	/// directly; call it only after a host has loaded the title scene.
	/// </summary>
	static TitleManager Manager() { return GameObject.Find("TitleManager").GetComponent<TitleManager>(); }

	[Fact]
	public void StartShowsGuestIdVersionAndTitleBgmAfterHalfASecond()
	{
		GameHost host = new GameHost("Title");
		string shown = Do(host, "show");
		Assert.Contains("Canvas/ID text=\"ID: guest\"", shown);
		Assert.Contains("Canvas/Version text=\"Version:1.0.0\"", shown);
		// The music starts half a second in. Nothing plays by 0.4 s, and the next 0.2 s crosses
		// the 0.5 s mark, so the play line appears only in the second wait's output.
		Assert.DoesNotContain("bgm00_title", Do(host, "wait 0.4"));
		Assert.Contains("[Audio] play bgm00_title", Do(host, "wait 0.2"));
		Assert.Equal(0, MySampleSoundManager.Instance.BGMIndexInPlaying);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void SavedIdIsGroupedByThreeAndSavedMuteIsApplied()
	{
		GameHost host = new GameHost("Title", save: () => { SaveDataManager.user_id = "1234567"; MySavedataManager.IsMute = 1; });
		string shown = Do(host, "show");
		// The seven digits are split into groups of three from the left, which leaves "7" as a
		// last group of one.
		Assert.Contains("Canvas/ID text=\"ID: 123 456 7\"", shown);
		Assert.Contains("Canvas/SoundButton image=sound_off", shown);
		Assert.Contains("Canvas/SoundButton/Text text=\"サウンド:OFF\"", shown);
		// Saved mute 1 also turns the listener volume fully down, besides switching the button
		// image and label.
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void ReturningToTitleKeepsTheTitleBgmAndOneSetOfManagers()
	{
		GameHost host = new GameHost("Title");
		host.Run("wait 1");
		// Reloading the title while its music already plays prints no new play line. The checks
		// below show the reload does not duplicate the managers that persist across scenes.
		Assert.DoesNotContain("bgm00_title", Do(host, "load Title", "wait 1"));
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MySampleSoundManager>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DebugManager>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<VersusManager>());
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void FirstRunInitialisesTheSaveOnlyWhileStage1IsUncleared()
	{
		// A fresh save gets a default party written to prefs. Once stage 1 holds a clear value, no
		// default party is written and the seeded exp is kept.
		Assert.Contains("SYSTEM_PARTY_LIST0_KEY = Ashigaru", Do(new GameHost("Title"), "prefs"));
		GameHost host = new GameHost("Title", save: () => { MySavedataManager.stageClear1 = 3; MySavedataManager.exp = 50; });
		Assert.Contains("SYSTEM_EXP_KEY = 50", Do(host, "prefs"));
		Assert.DoesNotContain("SYSTEM_PARTY_LIST0_KEY", Do(host, "prefs"));
	}

	[Fact]
	public void OptionPanelSlidesInAndCloses()
	{
		GameHost host = new GameHost("Title");
		Assert.Contains("[Audio] play se10_button_show_popup", Do(host, "click OptionButton"));
		// Right after the click the slide-in tween is still running. A second later it has
		// finished with the main panel at (0, 1).
		Assert.False(Manager().optionPanelPop.isCompleteTween);
		string shown = Do(host, "wait 1", "show");
		Assert.True(Manager().optionPanelPop.isCompleteTween);
		Assert.Contains("Canvas/OptionPanel/OptionMainPanel image=popup_frame at (0, 1)", shown);
		// Buttons are named by path because every panel has its own CloseButton.
		Assert.DoesNotContain("OptionPanel", Do(host, "click OptionMainPanel/CloseButton", "show"));
	}

	[Fact]
	public void InquiryPanelOpensFromOptionsAndCloses()
	{
		GameHost host = new GameHost("Title");
		Assert.Contains("Canvas/InquiryPanel/InquiryMainPanel/Text", Do(host, "click OptionButton", "click InquiryButton", "show"));
		string shown = Do(host, "click InquiryMainPanel/CloseButton", "show");
		Assert.DoesNotContain("InquiryPanel", shown);
		// Closing the inquiry panel leaves the option panel open beneath it.
		Assert.Contains("Canvas/OptionPanel image", shown);
	}

	[Fact]
	public void ExitPanelNoClosesItAndYesSignsOutThenQuits()
	{
		GameHost host = new GameHost("Title");
		Assert.DoesNotContain("ExitPanel", Do(host, "key Escape", "click NoButton", "show"));
		string printed = Do(host, "key Escape", "click YesButton");
		// IndexOf returns -1 for a missing line, so this order check alone would pass without any
		// sign-out; the Contains after it makes sure SignOut was printed.
		Assert.True(printed.IndexOf("[PlayGames] SignOut") < printed.IndexOf("[Application] Quit"));
		Assert.Contains("[PlayGames] SignOut", printed);
		Assert.True(host.Quit);
	}

	[Fact]
	public void BackKeyClosesTheFirstOpenPanelInOrderThenOpensExit()
	{
		GameHost host = new GameHost("Title");
		Do(host, "click OptionButton", "click InquiryButton");
		// Escape closes one panel per press, topmost first: inquiry, then option, then the
		// complete panel. With nothing open it opens the exit panel, and a further press closes
		// that.
		string shown = Do(host, "key Escape", "show");
		Assert.DoesNotContain("InquiryPanel", shown);
		Assert.Contains("OptionPanel", shown);
		Assert.DoesNotContain("OptionPanel", Do(host, "key Escape", "show"));
		Assert.Contains("CompletePanel", Do(host, "click GoogleButton", "show"));
		Assert.DoesNotContain("CompletePanel", Do(host, "key Escape", "show"));
		Assert.Contains("Canvas/ExitPanel image", Do(host, "key Escape", "show"));
		Assert.DoesNotContain("ExitPanel", Do(host, "key Escape", "show"));
	}

	[Fact]
	public void BackKeyOpensNoExitPanelOverNoConnectOrMaintenanceAndNoConnectCloses()
	{
		GameHost host = new GameHost("Title");
		// Panels are switched on through the manager's fields rather than by clicks. While the
		// no-connect or maintenance panel is active, Escape opens no exit panel.
		Manager().noConnectPanel.SetActive(true);
		Assert.DoesNotContain("ExitPanel", Do(host, "key Escape", "show"));
		Assert.DoesNotContain("NoConnectPanel", Do(host, "click NoConnectMainPanel/CloseButton", "show"));
		Manager().mentenancePanel.SetActive(true);
		Assert.DoesNotContain("ExitPanel", Do(host, "key Escape", "show"));
		Manager().mentenancePanel.SetActive(false);
		Assert.Contains("ExitPanel", Do(host, "key Escape", "show"));
	}

	[Fact]
	public void SoundButtonTogglesTextSavesMuteAndMutesTheGame()
	{
		GameHost host = new GameHost("Title");
		string shown = Do(host, "wait 1", "click SoundButton", "show");
		Assert.Contains("Canvas/SoundButton/Text text=\"サウンド:OFF\"", shown);
		// Muting drops the playing track's volume to 0 and saves IS_MUTE = 1; unmuting restores
		// volume 1 and saves 0.
		Assert.Contains("[Playing] bgm00_title volume=0\n", shown);
		Assert.Contains("IS_MUTE = 1", Do(host, "prefs"));
		Assert.True(Garvevik.MySoundManager.doesPlayerSetMute);
		shown = Do(host, "wait 0.2", "click SoundButton", "show");
		Assert.Contains("Canvas/SoundButton/Text text=\"サウンド:ON\"", shown);
		Assert.Contains("[Playing] bgm00_title volume=1\n", shown);
		Assert.Contains("IS_MUTE = 0", Do(host, "prefs"));
	}

	[Fact]
	public void GoogleSignInShowsCompletePanelAndResendsSavedAchievements()
	{
		// The achievement flag is seeded in the save, and a successful Google sign-in reports it
		// again at 100.
		GameHost host = new GameHost("Title", save: () => SaveDataManager.SetInt("ACHIEVEMENT_3", 1));
		Assert.Contains("Canvas/CompletePanel image", Do(host, "click GoogleButton", "show"));
		Assert.Contains(("YOUR_ACHIEVEMENT_ID_03", 100.0), Social.Achievements);
		Assert.DoesNotContain("CompletePanel", Do(host, "click CompleteMainPanel/CloseButton", "show"));
	}

	[Fact]
	public void GoogleSignInFailureShowsFailedPanelAndASignedInUserGetsNoPanel()
	{
		GameHost host = new GameHost("Title");
		string shown = Do(host, "signin fail", "click GoogleButton", "show");
		Assert.Contains("Canvas/FailedPanel image", shown);
		Assert.DoesNotContain("CompletePanel", shown);
		Do(host, "click FailedMainPanel/CloseButton", "signin ok", "click GoogleButton", "click CompleteMainPanel/CloseButton");
		// Once signed in, another Google click neither authenticates again nor opens the complete
		// panel.
		string again = Do(host, "click GoogleButton", "show");
		Assert.DoesNotContain("Authenticate", again);
		Assert.DoesNotContain("CompletePanel", again);
	}

	[Fact]
	public void RankingAndTrophySignInFirstThenShowTheBoards()
	{
		GameHost host = new GameHost("Title");
		string printed = Do(host, "click RankingButton", "show");
		Assert.Contains("[Social] Authenticate ok", printed);
		Assert.Contains("[Social] ShowLeaderboardUI YOUR_LEADERBOARD_ID", printed);
		// After the ranking button signs in, the Google button shows disabled; the next test shows
		// it stays enabled when sign-in fails.
		Assert.Contains("Canvas/GoogleButton image=- [button disabled]", printed);
		// The second ranking click and the trophy click reuse the sign-in and open their boards
		// without authenticating.
		printed = Do(host, "wait 0.2", "click RankingButton");
		Assert.DoesNotContain("Authenticate", printed);
		Assert.Contains("ShowLeaderboardUI YOUR_LEADERBOARD_ID", printed);
		printed = Do(host, "click TrophyButton");
		Assert.DoesNotContain("Authenticate", printed);
		Assert.Contains("[Social] ShowAchievementsUI", printed);
	}

	[Fact]
	public void RankingAndTrophyShowTheFailedPanelWhenSignInFails()
	{
		GameHost host = new GameHost("Title");
		// A failed sign-in opens no leaderboard and shows the failed panel. The trophy button acts
		// the same way once that panel is closed.
		string shown = Do(host, "signin fail", "click RankingButton", "show");
		Assert.DoesNotContain("ShowLeaderboardUI", shown);
		Assert.Contains("Canvas/FailedPanel image", shown);
		Assert.Contains("Canvas/GoogleButton image=- [button]", shown);
		shown = Do(host, "click FailedMainPanel/CloseButton", "click TrophyButton", "show");
		Assert.DoesNotContain("ShowAchievementsUI", shown);
		Assert.Contains("Canvas/FailedPanel image", shown);
	}

	[Fact]
	public void TwitterSharePrintsTheShareAndReportsAchievement3()
	{
		GameHost host = new GameHost("Title");
		// Running "prefs" in the same call shows that the share also writes ACHIEVEMENT_3 = 1 to
		// the save.
		string printed = Do(host, "click TwitterButton", "prefs");
		Assert.Contains("[SNSShare] Twitter text=\"かわいいキャラをわさわさ召喚！", printed);
		Assert.Contains("url=https://studio.example/product/wasawasa/ tags=\"戦国WASAWASA #サンプルスタジオ\" image=feature_graphic2\n", printed);
		Assert.Contains("ReportProgress YOUR_ACHIEVEMENT_ID_03 100", printed);
		Assert.Contains("ACHIEVEMENT_3 = 1", printed);
	}

	[Fact]
	public void TapToStartPlaysTheJingleAndLoadsStageSelectWithItsDoorsOpening()
	{
		GameHost host = new GameHost("Title");
		Assert.Contains("[Audio] play jingle03_gamestart", Do(host, "click TapToStart"));
		// Tapping start loads StageSelect0 at once, before any wait.
		Assert.Equal("StageSelect0", Application.loadedLevelName);
		// StageSelect0 read the door flag (and reset it): the doors slide open.
		Assert.Contains("Canvas/DoorLeft image=husuma_left at (-1440, 0)", Do(host, "wait 2", "show"));
	}

	[Fact]
	public void StatusCheckErrorAtStartOpensTheVersionUpPanel()
	{
		GameHost host = new GameHost("Title");
		// The status answer is set first and the scene reloaded so the start-up check sees it.
		// With flags 0 1 the panel offers update and cancel. With 1 1 it drops cancel, centres
		// update at (0, -200) and keeps Escape from opening the exit panel. With 1 0 it offers
		// only an exit button that quits.
		string shown = Do(host, "server error 0 1 新しいバージョンがあります", "load Title", "show");
		Assert.Contains("VersionUpMainPanel/Text text=\"新しいバージョンがあります\"", shown);
		Assert.Contains("VersionUpMainPanel/UpdateButton/Text text=\"更新\"", shown);
		Assert.Contains("VersionUpMainPanel/CancelButton/Text text=\"キャンセル\"", shown);
		Assert.Contains("[Application] OpenURL https://store.example/app", Do(host, "click UpdateButton"));
		Assert.DoesNotContain("VersionUpPanel", Do(host, "click CancelButton", "show"));
		shown = Do(host, "server error 1 1 更新してください", "load Title", "key Escape", "show");
		Assert.Contains("VersionUpMainPanel/UpdateButton image=- [button] at (0, -200)", shown);
		Assert.DoesNotContain("CancelButton", shown);
		Assert.DoesNotContain("ExitPanel", shown);
		shown = Do(host, "server error 1 0 終了します", "load Title", "show");
		Assert.Contains("VersionUpMainPanel/ExitButton/Text text=\"終了\"", shown);
		Assert.DoesNotContain("UpdateButton", shown);
		Assert.Contains("[Application] Quit", Do(host, "click ExitButton"));
		// A fresh host whose status check answers ok shows no version panel after loading.
		Assert.DoesNotContain("VersionUpPanel", Do(new GameHost("Title"), "server ok", "load Title", "show"));
	}
}
