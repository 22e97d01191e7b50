/*
 * Drives the battle scene through GameHost's scripted input (click, key, focus, pause, drag,
 * pinch, hold, wait) and checks pausing, confirm dialogs, help pages, camera control, recording
 * and touch feedback. Start writes a save with the party tutorial done, stage 7 and one party
 * member, runs two frames and, unless told not to, steps one frame at a time until the game
 * reports playing. Assertions search the text that Show returns and read live state through
 * Helper, Time.timeScale and the engine's error list, so each test depends on the order of the
 * commands it issues.
 */
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static TestHelpers;

public class BattleControlsTests
{
	/// <summary>
	/// Both prefixes end in a slash so that a button name can be appended directly, as in Pause +
	/// "TitleButton".
	/// </summary>
	const string Pause = "Canvas/SubCanvas/PauseMenu/Panel/", Help = "Canvas/SubCanvas/HelpPanel/";

	/// <summary>
	/// This is a property, not a cached field, so every read takes whatever controller Helper holds
	/// at that moment, including the one from a reloaded scene after a retry.
	/// </summary>
	static GameController Game { get { return Helper.gameController; } }

	/// <summary>Stage 7 with the party tutorial done and a party; played (past the intro) unless told not to.</summary>
	static GameHost Start(bool play = true)
	{
		GameHost host = new GameHost("Battle", save: () =>
		{
			MySavedataManager.isCompletedPartyTutorial = 1;
			MySavedataManager.currentStage = 7;
			MySavedataManager.SetpartyListN(0, "Ashigaru");
		});
		host.Frames(2);
		// The loop has no bound, so a battle that never leaves its intro hangs the test instead of
		// failing it.
		if (play) while (!Game.IsPlaying()) host.Frames(1);
		return host;
	}

	/// <summary>
	/// The property shadows the UnityEngine.Camera type inside this class, which is why the main
	/// camera is reached through the full name. Each read returns a fresh Vector3, so the value
	/// stored at the drag stays fixed while the camera keeps moving.
	/// </summary>
	static Vector3 Camera { get { return UnityEngine.Camera.main.transform.position; } }

	[Fact]
	public void PauseByButtonBackKeyOrAppPauseFreezesPlayUntilResumed()
	{
		GameHost host = Start(false);
		// During the intro, the pause button opens no menu.
		Assert.DoesNotContain("PauseMenu", Show(host, "click Canvas/PauseButton", "focus 0"));
		// Focus lost during the intro: the game pauses as it starts.
		string shown = Show(host, "wait 5", "focus 1", "wait 2");
		Has(shown, "PauseMenu/Panel/Title text=\"ポーズ\"", "TimeText text=\"0:00\"");
		Assert.True(Game.IsPaused());
		// The freeze is a time scale of zero, and the test checks this alongside the IsPaused
		// flag.
		Assert.Equal(0f, Time.timeScale);
		float money = Game.money;
		// Escape resumes play. About 1.1 s of play then moves the clock from 0:00 to 0:01, and
		// money grows over the same time.
		Assert.Contains("TimeText text=\"0:01\"", Show(host, "key Escape", "wait 1.1"));
		Assert.True(Game.money > money);
		Assert.DoesNotContain("PauseMenu", Show(host));
		// Going to the background pauses; coming back or going again leaves it paused.
		host.Run("pause 1");
		money = Game.money;
		// Focus returning ("pause 0") and leaving again ("pause 1") keep the game paused, so two
		// further seconds neither move the clock past 0:01 nor add money.
		Has(Show(host, "pause 0", "pause 1", "wait 2"), "PauseMenu", "TimeText text=\"0:01\"");
		Assert.Equal(money, Game.money);
		// Resuming works through the transparent PauseButtonRange rather than the visible
		// PauseButton, and it restores a time scale of 1.
		Assert.DoesNotContain("PauseMenu", Show(host, "click Canvas/PauseButtonRange"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void RetryStageSelectAndTitleAskDuringPlayAndGoAtOnceAfterTheEnd()
	{
		GameHost host = Start();
		// From the pause menu, Title asks for confirmation before doing anything.
		string shown = Show(host, "click Canvas/PauseButton", "click " + Pause + "TitleButton");
		Assert.Contains("ConfirmMenu/Text text=\"タイトル画面に\\n戻りますか\"", shown);
		// The back key answers no and leaves the pause menu.
		shown = Show(host, "key Escape");
		Assert.DoesNotContain("ConfirmMenu", shown);
		Assert.Contains("PauseMenu", shown);
		// Stage select asks as well, and No closes only the confirm menu.
		Assert.Contains("ConfirmMenu/Text text=\"ステージ選択画面に\\n戻りますか\"", Show(host, "click " + Pause + "StageButton"));
		Assert.DoesNotContain("ConfirmMenu", Show(host, "click Canvas/SubCanvas/ConfirmMenu/Panel/NoButton"));
		Assert.Contains("ConfirmMenu/Text text=\"やりなおしますか？\"", Show(host, "click " + Pause + "RetryButton"));
		// Yes on retry reloads stage 7 with the clock back at 0:00. The next line checks that the
		// time scale of 0 set by the pause menu does not carry over into the new play.
		Has(Show(host, "click Canvas/SubCanvas/ConfirmMenu/Panel/YesButton", "wait 1.5"), "== Stage 7", "CenterText text=\"ステージ 7\"", "TimeText text=\"0:00\"");
		Assert.Equal(1f, Time.timeScale);

		while (!Game.IsPlaying()) host.Frames(1);
		// PlayerLose is called directly instead of waiting for the castle to fall. Three seconds
		// later the failed menu is up, and its stage button leaves without a confirm dialog.
		Game.PlayerLose();
		shown = Show(host, "wait 3", "click Canvas/SubCanvas/StageFailedMenu/Panel/StageButton");
		Assert.DoesNotContain("ConfirmMenu", shown);
		Assert.Contains("== StageSelect0", Show(host, "wait 1.5"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void HelpTopicsWaitForThePausePopupTurnPagesBySlidesAndCloseByBackKey()
	{
		GameHost host = Start();
		// The topic click comes right after the help button, while the popup is still opening, so
		// the topic is highlighted but its content stays hidden.
		string shown = Show(host, "click Canvas/PauseButton", "click " + Pause + "HelpButton", "click " + Help + "Topic2");
		Assert.Contains("HelpPanel/Topic2", shown);
		Assert.DoesNotContain("Content2", shown);
		// Half a second later the same click opens the topic at its first page.
		Assert.Contains("HelpPanel/Content2/Page1 image=help2_1", Show(host, "wait 0.5", "click " + Help + "Topic2"));
		shown = Show(host, "click " + Help + "Content2/Page1/RightArrow", "frames 10");
		// After 10 frames both pages are mid-slide: page 1 sits at a negative x, and page 2 is on
		// its way in.
		Has(shown, "Content2/Page1 image=help2_1 at (-", "Content2/Page2 image=help2_2 at (");
		// The left arrow is not taken while the right slide runs.
		shown = Show(host, "click " + Help + "Content2/Page2/LeftArrow", "wait 1");
		// The newline ends the match at the image, so the page line carries no position or other
		// attribute after it. Page 2 is not followed by a right arrow, so topic 2 has two pages.
		Assert.Contains("Content2/Page2 image=help2_2\n", shown);
		Assert.DoesNotContain("Page1", shown);
		Assert.DoesNotContain("Page2/RightArrow", shown);
		Assert.Contains("Content2/Page1 image=help2_1\n", Show(host, "click " + Help + "Content2/Page2/LeftArrow", "wait 1"));
		// Choosing another topic hides the open content, and topic 1 opens at page 1.
		shown = Show(host, "click " + Help + "Content2/Page1/RightArrow", "wait 1", "click " + Help + "Topic1");
		Assert.DoesNotContain("Content2", shown);
		Assert.Contains("Content1/Page1 image=help1_1\n", shown);
		// Closed on a later page, a topic opens again at its first page.
		shown = Show(host, "click " + Help + "Content1/Page1/RightArrow", "wait 1", "key Escape");
		Assert.DoesNotContain("HelpPanel", shown);
		// Escape closes only the help panel, and the game stays paused.
		Assert.True(Game.IsPaused());
		// Reopening help shows no content until a topic is picked.
		Assert.DoesNotContain("Content1", Show(host, "click " + Pause + "HelpButton"));
		shown = Show(host, "click " + Help + "Topic1");
		Assert.Contains("Content1/Page1 image=help1_1\n", shown);
		Assert.DoesNotContain("Page2", shown);
		Assert.DoesNotContain("HelpPanel", Show(host, "click " + Help + "CloseButton"));
		// With help closed, Escape closes the pause menu and resumes play.
		Assert.False(Show(host, "key Escape").Contains("PauseMenu") || Game.IsPaused());
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void CameraPansFlicksAndPinchesWithinBoundsAndTheMinimapWindowFollows()
	{
		GameHost host = Start();
		// The finger moves 360 px to the left from the screen centre, and the camera moves right
		// to about x 3.9. During the following second, flick inertia carries it on to 4.4–4.7.
		host.Run("drag 960 540 600 540");
		float dragged = Camera.x;
		host.Run("wait 1");
		Assert.InRange(dragged, 3.8f, 4f);
		Assert.InRange(Camera.x, 4.4f, 4.7f);
		RectTransform window = Helper.miniMapController.cameraWindow;
		// The minimap window's x is the camera's x times 15, compared to three decimal places.
		Assert.Equal(Camera.x * 15f, window.anchoredPosition.x, 3);
		host.Run("pinch 1.5");
		// A pinch of 1.5 divides the camera's z: -10 / 1.5 ≈ -6.667.
		Assert.Equal(-10f / 1.5f, Camera.z, 3);
		// The window width grows by 90 per unit of distance beyond z = -3, the zoom-in limit
		// reached at 542: 300 + 90 × (-3 + 6.667) ≈ 630.
		Assert.Equal(300f + 90f * (-3f + 10f / 1.5f), window.sizeDelta.x, 2);
		// A drag that starts on a button moves nothing.
		host.Run("drag Canvas/LevelUpButton 960 540 100 540");
		Assert.Equal(-10f / 1.5f, Camera.z, 3);
		Assert.InRange(Camera.x, 4.4f, 4.7f);
		// Zoomed out the field's bound narrows (to 7 at z = -13); zoomed in it widens.
		host.Run("pinch 0.5");
		Assert.Equal(-13f, Camera.z, 3);
		// A drag across almost the whole screen pushes x against the bound of 7, and y stays at
		// -1.5.
		host.Run("drag 1900 540 20 540");
		host.Run("wait 1");
		Assert.Equal(new Vector3(7f, -1.5f, -13f), Camera);
		// A pinch of 10 would bring z to -1.3, but it stops at -3. The narrower bound set at z -13
		// still leaves x at 7.
		host.Run("pinch 10");
		Assert.Equal(new Vector3(7f, -1.5f, -3f), Camera);
		// The window is at 7 × 15 = 105, matching the factor checked at 527. The test reads the
		// second line of the show output.
		Assert.Equal("Canvas/MiniMap/CameraWindow image=minimap_window at (105, 0)", host.Run("show Canvas/MiniMap/CameraWindow").Split('\n')[1]);
	}

	[Fact]
	public void RecordingStopsSharesOnlyClipsOverASecondAndEndsAtTheEnd()
	{
		GameHost host = Start();
		host.Run("click Canvas/PauseButton");
		// Do is used where the test reads the printed Lobi plugin lines instead of scene lines.
		Assert.Contains("[Lobi] StartRecording", Do(host, "click " + Pause + "RecordButton"));
		Assert.Contains("[Lobi] StopRecording", Do(host, "click " + Pause + "StopButton"));
		// A clip stopped almost at once shares nothing, so no Lobi line is printed.
		Assert.DoesNotContain("[Lobi]", Do(host, "click " + Pause + "ShareButton"));
		string printed = Do(host, "click " + Pause + "RecordButton", "wait 1.5", "click " + Pause + "StopButton", "click " + Pause + "ShareButton");
		// Carriage returns are removed so that the multi-line match holds with either line ending.
		// A 1.5 s clip prints Stop and then the share view.
		Assert.Contains("[Lobi] StopRecording\n[Lobi] Stop\n[Lobi] ShowView title=\"戦国WASAWASA合戦\"", printed.Replace("\r", ""));
		// The end of the battle stops a recording; the clear menu's party button goes to the party.
		Do(host, "click " + Pause + "RecordButton", "key Escape");
		// Escape closes the pause menu, and the recording keeps running.
		Assert.True(Garvevik.LobiManager.IsRecording());
		Game.PlayerWin();
		// Within five seconds of the win, the recording has been stopped.
		Assert.Contains("[Lobi] StopRecording", Do(host, "wait 5"));
		// The level-up and unit popups' Next covers the party button until both are gone.
		Assert.Contains("== Party0", Show(host, "click Canvas/SubCanvas/UnitUnlocker/NextButton", "click Canvas/SubCanvas/UnitUnlocker/NextButton", "click Canvas/SubCanvas/StageClearMenu/Panel/PartyButton", "wait 1.5"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void TouchEffectsFollowThePressFadeAfterItAndButtonsScaleWhilePressed()
	{
		GameHost host = Start();
		// The screen centre maps to the camera's x and y after the intro (0, -1.5), so the effect
		// appears under the finger.
		Assert.Contains("TouchEffect(Clone)/Sprite sprite=touch_effect at (0, -1.5, 0)", Show(host, "hold 960 540 0.5"));
		SpriteRenderer sprite = GameObject.Find("TouchEffect(Clone)/Sprite").GetComponent<SpriteRenderer>();
		host.Run("wait 0.15");
		// About 0.15 s after the hold ends, the sprite is roughly half faded, and 0.2 s later the
		// effect is gone.
		Assert.InRange(sprite.color.a, 0.4f, 0.6f);
		Assert.DoesNotContain("TouchEffect", Show(host, "wait 0.2"));
		// An opaque button gets the other effect; the pause button's clear range the plain one, and
		// it fades while the game is paused.
		Assert.Contains("TouchEffectAlter(Clone)", Show(host, "click Canvas/LevelUpButton"));
		// Waiting 0.4 s lets the alter effect end first, so the plain effect seen next comes only
		// from the range click.
		string shown = Show(host, "wait 0.4", "click Canvas/PauseButtonRange");
		Assert.Contains("TouchEffect(Clone)", shown);
		Assert.DoesNotContain("TouchEffectAlter", shown);
		Assert.DoesNotContain("TouchEffect", Show(host, "wait 0.4"));

		GameObject pause = GameObject.Find("Canvas/PauseButton"), range = GameObject.Find("Canvas/PauseButtonRange");
		EventSystem.PointerDown(range);
		// Pressing the invisible range shrinks the visible pause button to 0.9 in x and y, and z
		// stays 1.
		Assert.Equal(new Vector3(0.9f, 0.9f, 1f), pause.transform.localScale);
		EventSystem.PointerUp(range);
		Assert.Equal(Vector3.one, pause.transform.localScale);
		host.Run("click " + Pause + "HelpButton");
		GameObject topic = GameObject.Find(Help + "Topic3");
		EventSystem.PointerDown(topic);
		// Help topics grow to 1.1 on all three axes when pressed, and they return to 1 on release.
		Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), topic.transform.localScale);
		EventSystem.PointerUp(topic);
		Assert.Equal(Vector3.one, topic.transform.localScale);
		LineRenderer line = GameObject.Find("SummonRange/Line").GetComponent<LineRenderer>();
		// The summon range line's sorting layer and order are compared together as one tuple.
		Assert.Equal(("Background", 40), (line.sortingLayerName, line.sortingOrder));
	}
}
