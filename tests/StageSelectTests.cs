/*
 * Tests the two stage-select scenes: StageSelect0, a scrollable map of stage icons, and
 * StageSelect1, a grid of cloned stage buttons. Map and Grid each make a fresh host for their
 * scene, running an optional save action before the load; Cleared builds such an action from a
 * count of cleared stages plus optional extra changes. Checks read the host's "show" dump of the
 * scene tree, the "prefs" dump of saved keys, and the anchored positions of UI objects.
 * AssertLoads and Closed turn those dumps into checks on which scene is loaded and whether a panel
 * is showing.
 */
using System;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHelpers;

public class StageSelectTests
{
	static GameHost Map(Action save = null) { return new GameHost("StageSelect0", save: save); }

	static GameHost Grid(Action save = null) { return new GameHost("StageSelect1", save: save); }

	/// <summary>
	/// Stages 1 to the given count get a clear value of 1 before more runs, so more can overwrite
	/// one of them: Cleared(4, ...) that then sets stage 2 to 3 leaves stages 1, 3 and 4 at 1 and
	/// stage 2 at 3. A count of 0 clears nothing.
	/// </summary>
	static Action Cleared(int stages, Action more = null)
	{
		return () =>
		{
			for (int n = 1; n <= stages; n++) MySavedataManager.SetStageClearN(n, 1);
			if (more != null) more();
		};
	}

	/// <summary>Runs the commands; the scene is loaded after them.</summary>
	static void AssertLoads(string scene, GameHost host, params string[] commands)
	{
		Do(host, commands);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>
	/// Find returns null for a missing path, and the cast throws if the object has a plain
	/// Transform, so this only suits UI objects that exist.
	/// </summary>
	static Vector2 At(string path) { return ((RectTransform)GameObject.Find(path).transform).anchoredPosition; }

	/// <summary>
	/// "show" prints "(nothing at" when no active object is found at the path, which is read as the
	/// panel being closed.
	/// </summary>
	static bool Closed(GameHost host, string panel) { return host.Run("show Canvas/" + panel).Contains("(nothing at"); }

	[Fact]
	public void MapShowsClearedNextAndDimmedLockedStagesAroundTheSavedStageAndNoNextOnceAllAreCleared()
	{
		// With three stages cleared and the character at stage 3, stage 4 is the next stage and
		// stage 5, the first boss, is locked.
		GameHost host = Map(Cleared(3, () => MySavedataManager.charaPosInMap = 3));
		string show = host.Run("show");
		Has(show, "Stage1 image=stage_icon_clear", "Stage3 image=stage_icon_clear", "Stage4 image=stage_icon_next", "Stage4/NEW text=\"NEW\"",
			"Stage5 image=stage_icon_boss_lock", "Stage6/Button image=- color=(1, 1, 1, 0) [button disabled]");
		Assert.DoesNotContain("Stage3/NEW", show);
		// A locked stage's label is dimmed to half alpha, while the next stage keeps full alpha.
		Assert.Equal(0.5f, GameObject.Find("Canvas/Map/Stage6/StageText").GetComponent<Text>().color.a);
		Assert.Equal(1f, GameObject.Find("Canvas/Map/Stage4/StageText").GetComponent<Text>().color.a);
		// The character beside stage 3 (-500, 400); the map centred on it, clamped to y -472.5.
		Has(show, "Canvas/Map/Chara image=stageselect_chara at (-493, 380)", "Canvas/Map image=stageselect_map scale=(1.5, 1.5, 1) at (739.5, -472.5)");
		// Without the title-arrival flag no doors are built, and a save with stages cleared shows
		// no tutorial.
		Assert.DoesNotContain("Door", show);
		Assert.DoesNotContain("TutorialPanel", show);
		Assert.Empty(UnityEngine.Engine.errors);

		// All cleared: no next stage, and the boss stages have the boss clear icon.
		show = Map(Cleared(15)).Run("show");
		// With all 15 cleared there is no NEW marker and no disabled stage button.
		Assert.DoesNotContain("NEW", show);
		Assert.DoesNotContain("disabled", show);
		Has(show, "Stage5 image=stage_icon_boss_clear", "Stage10 image=stage_icon_boss_clear", "Stage15 image=stage_icon_boss_clear", "Stage14 image=stage_icon_clear");
	}

	[Fact]
	public void DoorsSlideOpenOnlyWhenArrivingFromTitle()
	{
		Action fromTitle = () => MySavedataManager.title2StageselectFlag = 1;
		GameHost host = null;
		// The host is assigned inside the lambda so Out captures the door sound played while the
		// scene loads.
		Assert.Contains("[Audio] play se09_title_husuma", Out(() => host = Map(Cleared(1, fromTitle))));
		host.Run("wait 1.1");
		// After 1.1 s the doors have slid fully apart to x = ±1440.
		Has(host.Run("show"), "Canvas/DoorLeft image=husuma_left at (-1440, 0)", "Canvas/DoorRight image=husuma_right at (1440, 0)");
		// Arriving from Title clears the saved flag, so a later visit shows no doors.
		Assert.Contains("SYSTEM_TITLE_STAGESELECT_FLAG = 0", host.Run("prefs"));

		Assert.DoesNotContain("Door", Map(Cleared(1)).Run("show"));

		// The grid scene runs the same door opening and flag reset.
		host = Grid(fromTitle);
		host.Run("wait 1.1");
		Assert.Contains("Canvas/DoorLeft image=husuma_left at (-1440, 0)", host.Run("show"));
		Assert.Equal(0, (int)MySavedataManager.title2StageselectFlag);
	}

	[Fact]
	public void PressingAStageShowsItsMissionsAndStarsSavesItAndTweensTheMap()
	{
		// Stage 2's clear value of 3 is expected to light the first two prizes and leave the third
		// grey.
		GameHost host = Map(Cleared(4, () => { MySavedataManager.SetStageClearN(2, 3); MySavedataManager.charaPosInMap = 3; }));
		// The starting position lets the check below see the map partway through its tween.
		Vector2 start = At("Canvas/Map");
		host.Run("click Canvas/Map/Stage2/Button");
		Has(host.Run("show Canvas/StageConfirmPanel"), "Title text=\"ステージ2ミッション\"", "Exp text=\"獲得経験値 20\"", "Mission1 text=\"ステージ2を\\nクリア\"",
			"Mission2 text=\"2分以内に\\nクリア\"", "Mission3 text=\"城HPを50%以上\\n残してクリア\"", "Prize1 image=prize_gold", "Prize2 image=prize_gold", "Prize3 image=prize_gray");
		// Pressing a stage saves it as both the current stage and the character's map position.
		Has(host.Run("prefs"), "SYSTEM_CURRENT_STAGE_KEY = 2", "SYSTEM_CHARA_POSITION = 2");
		// Straight after the press the map has moved from the start but not yet reached its end x
		// of 840.
		Assert.InRange(At("Canvas/Map").x, start.x + 1f, 839f);
		host.Run("wait 1");
		Assert.Equal(new Vector2(840f, -472.5f), At("Canvas/Map"));
		Assert.Contains("Canvas/Map/Chara image=stageselect_chara at (-753, 450)", host.Run("show Canvas/Map"));
		Assert.Contains("se01_button_no", Do(host, "click Canvas/StageConfirmPanel/Window/CloseButton"));
		Assert.True(Closed(host, "StageConfirmPanel"));

		// Every fifth stage is a boss stage; an uncleared stage has grey prizes.
		host.Run("click Canvas/Map/Stage5/Button");
		Has(host.Run("show Canvas/StageConfirmPanel"), "Mission2 text=\"ボスを撃破\"", "Exp text=\"獲得経験値 100\"", "Prize1 image=prize_gray");

		// A locked stage plays the cancel sound and opens nothing.
		host.Run("key Escape");
		host.Run("wait 0.2");
		Assert.Contains("se01_button_no", Do(host, "click Canvas/Map/Stage6/Button"));
		Assert.True(Closed(host, "StageConfirmPanel"));
		// The press on locked stage 6 leaves the current stage at the 5 saved by the previous
		// press.
		Assert.Equal(5, (int)MySavedataManager.currentStage);
	}

	[Fact]
	public void StartFadesTheBgmAndLoadsTheBattle()
	{
		GameHost host = Map(Cleared(1));
		host.Run("click Canvas/Map/Stage1/Button");
		// Array.Find returns the title BGM source even if it is not playing.
		AudioSource bgm = Array.Find(SingletonMonoBehaviour<MySampleSoundManager>.Instance.GetComponents<AudioSource>(), s => s.clip.name == "bgm00_title");
		Assert.Equal(1f, bgm.volume);
		Do(host, "click Canvas/StageConfirmPanel/Window/StartButton", "wait 0.3");
		// 0.3 s into the start fade the BGM is near 0.7 and the old scene is still loaded.
		Assert.InRange(bgm.volume, 0.6f, 0.8f);
		Assert.Equal("StageSelect0", Application.loadedLevelName);
		// After 0.5 s more the battle scene is loaded; stage 1's battle scene is named "Stage 1".
		AssertLoads("Stage 1", host, "wait 0.5");
		Assert.Equal(1, (int)MySavedataManager.currentStage);
	}

	[Fact]
	public void PartyButtonIsLockedUntilStageOneIsClearedThenLoadsParty()
	{
		GameHost host = Map();
		// With no stage cleared the party button is disabled, and pressing it loads nothing within
		// a second.
		Assert.Contains("Canvas/PartyButton image=- [button disabled]", host.Run("show"));
		host.Run("click Canvas/PartyButton");
		host.Run("wait 1");
		Assert.Equal("StageSelect0", Application.loadedLevelName);

		host = Map(Cleared(1));
		Assert.Contains("Canvas/PartyButton image=- [button]", host.Run("show"));
		// The press starts a fade whose white texture shows at low alpha.
		Assert.Contains("[Texture] WhiteTexture alpha=0.07", Do(host, "click Canvas/PartyButton", "show"));
		// The fade's block panel takes presses on the old scene.
		Assert.DoesNotContain("[Audio]", host.Run("click Canvas/Map/Stage1/Button"));
		Assert.True(Closed(host, "StageConfirmPanel"));
		AssertLoads("Party0", host, "wait 1");
	}

	[Fact]
	public void PanAndFlickMoveTheMapOnlyWithinItsRange()
	{
		GameHost host = Map(Cleared(1));
		Vector2 start = At("Canvas/Map");
		// With only stage 1 cleared the map starts at (840, -472.5), already at the edge of its
		// range for the first drag.
		Assert.Equal(new Vector2(840f, -472.5f), start);
		// A drag to the right and down leaves the map where it was.
		host.Run("drag 600 900 1500 300");
		host.Run("wait 1");
		Assert.Equal(start, At("Canvas/Map"));
		// A drag to the left and up pans x into 800 to 830 at once.
		host.Run("drag 1500 300 700 700");
		float panned = At("Canvas/Map").x;
		Assert.InRange(panned, 800f, 830f);
		host.Run("wait 1");
		Vector2 flicked = At("Canvas/Map");
		// After release the map keeps gliding left by at least 10 more, and y stays inside -472.5
		// to 0.
		Assert.InRange(flicked.x, 700f, panned - 10f);
		Assert.InRange(flicked.y, -472.5f, 0f);
		// The map stays while the confirm panel is open.
		host.Run("click Canvas/Map/Stage1/Button");
		host.Run("wait 1");
		Vector2 centred = At("Canvas/Map");
		host.Run("drag 1500 300 700 700");
		host.Run("wait 1");
		Assert.Equal(centred, At("Canvas/Map"));
		// A pan right after a flick stops its glide, so a flick back lands past the start.
		host = Map(Cleared(1, () => MySavedataManager.charaPosInMap = 12));
		start = At("Canvas/Map");
		host.Run("drag 1000 500 1400 500");
		host.Run("drag 1400 500 1000 500");
		host.Run("wait 1");
		Assert.True(At("Canvas/Map").x < start.x - 5f);
	}

	[Fact]
	public void FirstVisitTutorialStepsThroughTextNavigatorAndHands()
	{
		GameHost host = Map();
		// After 0.6 s the navigator has slid in to (-700, -300) and shows the first tutorial text.
		host.Run("wait 0.6");
		Assert.Equal(new Vector2(-700, -300), At("Canvas/TutorialPanel/Navi"));
		Assert.Contains("TextWindow/Text text=\"ここではステージを選んで出陣できますぞ。\"", host.Run("show"));
		Assert.Contains("se11_read_message", Do(host, "click Canvas/TutorialPanel/TextWindow/NextButton"));
		string show = host.Run("show Canvas/TutorialPanel");
		// The second step shows the stage icon in the text window and hides the next button, so
		// the player must press the stage itself.
		Has(show, "TextWindow/Text text=\"\\n\\nをタップしてみてくだされ\"", "TextWindow/StageImage image=stage_icon_next");
		Assert.DoesNotContain("NextButton", show);
		// The first hand bobs up and down, so its y changes within three frames.
		Transform hand1 = GameObject.Find("Canvas/TutorialPanel/Hand1").transform;
		float y = hand1.position.y;
		host.Run("frames 3");
		Assert.NotEqual(y, hand1.position.y);

		// Pressing stage 1 moves the tutorial on: the first hand goes, the navigator slides to x
		// -1300, and the confirm panel's close button is disabled.
		host.Run("click Canvas/Map/Stage1/Button");
		host.Run("wait 0.6");
		Assert.DoesNotContain("Hand1", host.Run("show"));
		Assert.Equal(new Vector2(-1300, -300), At("Canvas/TutorialPanel/Navi"));
		Assert.Contains("CloseButton image=- [button disabled]", host.Run("show Canvas/StageConfirmPanel"));
		// The second hand starts between x 40 and 200 and moves sideways from frame to frame.
		Transform hand2 = GameObject.Find("Canvas/StageConfirmPanel/Hand2").transform;
		float x = hand2.position.x;
		Assert.InRange(x, 40f, 200f);
		host.Run("frames 2");
		Assert.NotEqual(x, hand2.position.x);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void BackKeyClosesTheConfirmPanelThenTheNotReleasePanelElseGoesToTitle()
	{
		GameHost host = Map(Cleared(1));
		host.Run("click Canvas/Map/Stage1/Button");
		// Nothing in this scene opens the not-release panel (the party button is disabled instead), so the test does.
		((StageSelectMapManager)UnityEngine.Object.FindObjectOfType(typeof(StageSelectMapManager))).notReleasePanel.SetActive(true);
		// Each Escape closes the topmost panel in turn, the confirm panel and then the not-release
		// panel; with both closed it goes back to Title.
		host.Run("key Escape");
		Assert.True(Closed(host, "StageConfirmPanel"));
		Assert.False(Closed(host, "NotReleasePanel"));
		host.Run("key Escape");
		Assert.True(Closed(host, "NotReleasePanel"));
		Assert.Equal("StageSelect0", Application.loadedLevelName);
		AssertLoads("Title", host, "key Escape", "wait 1");
	}

	[Fact]
	public void PlayerInfoShowsLevelExpProgressOrMaxAndHpAndSavesCastleHpAndCost()
	{
		// Experience 60 is expected to give castle level 3, 20 of 60 progress and 3000 HP, and
		// entering the scene saves the castle HP and a cost of 700.
		GameHost host = Map(Cleared(1, () => MySavedataManager.exp = 60));
		Has(host.Run("show Canvas/PlayerInfo"), "Castle/Value text=\"3\"", "Exp/Value text=\"20/60\"", "HP/Value text=\"3000\"");
		Has(host.Run("prefs"), "SYSTEM_CASTLE_HP = 3000", "SYSTEM_COST = 700");
		// A level starts at its threshold; the top one shows MAX.
		Has(Map(() => MySavedataManager.exp = 10).Run("show Canvas/PlayerInfo"), "Castle/Value text=\"2\"", "Exp/Value text=\"0/30\"");
		// At 2450 the castle is at level 10 with MAX in place of progress, and the saved cost
		// rises to 2500.
		Has(Map(() => MySavedataManager.exp = 2450).Run("show Canvas/PlayerInfo"), "Castle/Value text=\"10\"", "Exp/Value text=\"MAX\"", "HP/Value text=\"7000\"");
		Assert.Equal(2500, (int)MySavedataManager.cost);
	}

	[Fact]
	public void UnitReleaseAnnouncesTheFirstUnreleasedUnitOnceAndOkClosesIt()
	{
		// With units 2 to 4 released, unit 5 is the first unreleased one, so only it is announced
		// and saved, and unit 6 stays unsaved.
		GameHost host = Grid(() => { for (int i = 2; i <= 4; i++) MySavedataManager.SetUnitReleaseFlagN(i, 1); });
		Assert.Contains("UnitReleasePanel/Text text=\"<color=red>くノ一</color>\\nが使えるようになりました！\"", host.Run("show"));
		string prefs = host.Run("prefs");
		Assert.Contains("SYSTEM_UNIT_RELEASE5 = 1", prefs);
		Assert.DoesNotContain("SYSTEM_UNIT_RELEASE6", prefs);
		host.Run("click Canvas/UnitReleasePanel/OKButton");
		Assert.True(Closed(host, "UnitReleasePanel"));
	}

	[Fact]
	public void GridShowsClearStatesBlinksAndConfirmsTheParsedStage()
	{
		GameHost host = Grid(Cleared(2));
		string[] lines = host.Run("show Canvas/LinePanel").Split('\n');
		// One line before the 15 stages, two lines per stage, and the empty piece after the final
		// newline.
		Assert.Equal(1 + 15 * 2 + 1, lines.Length);
		// Stage 3 opens with stage 2 cleared; stages 5, 10, 15 have the boss sprite.
		Has(lines[5] + lines[7] + lines[9] + lines[19] + lines[30], "[button] at (0, 260)", "image=stage_button [button disabled] at (130, 260)",
			"image=stage_button_boss [button disabled] at (260, 260)", "Stage15\\n<size=40> </size>");
		Assert.Contains("stage_button_boss", lines[19]);
		// The first button's label blinks, so its alpha changes within three frames.
		Text first = GameObject.Find("Canvas/LinePanel/StageButton(Clone)/Text").GetComponent<Text>();
		float alpha = first.color.a;
		host.Run("frames 3");
		Assert.NotEqual(alpha, first.color.a);

		// The clones share one name: [N] presses the Nth; the fourth is locked.
		host.Run("click Canvas/LinePanel/StageButton(Clone)[4]");
		Assert.True(Closed(host, "StageConfirmPanel"));
		host.Run("click Canvas/LinePanel/StageButton(Clone)[3]");
		Assert.Contains("MainConfirmPanel/Text text=\"'Stage3'でよろしいですか？\"", host.Run("show Canvas/StageConfirmPanel"));
		// The stage is saved as current when its confirm panel opens, before Yes is pressed.
		Assert.Equal(3, (int)MySavedataManager.currentStage);
		host.Run("click Canvas/StageConfirmPanel/MainConfirmPanel/NoButton");
		Assert.True(Closed(host, "StageConfirmPanel"));
		// A clone name with no index presses the first clone, and Yes loads the stage 1 battle
		// scene.
		AssertLoads("Stage 1", host, "click Canvas/LinePanel/StageButton(Clone)", "click Canvas/StageConfirmPanel/MainConfirmPanel/YesButton", "wait 1");
	}

	[Fact]
	public void TutorialStageConfirmDisablesItsButtonsWhileTheTutorialFlagIsFour()
	{
		// With tutorial flag 4 the tutorial confirm shows a disabled No button and sets the
		// current stage to 1.
		GameHost host = Grid(() => MySavedataManager.tutorialFlag = 4);
		host.Run("click Canvas/TutorialButton");
		Assert.Contains("NoButton image=- [button disabled]", host.Run("show Canvas/Stage1ConfirmPanel"));
		Assert.Equal(1, (int)MySavedataManager.currentStage);

		// With any other flag, 1 here, No is enabled and closes the panel.
		host = Grid(() => MySavedataManager.tutorialFlag = 1);
		host.Run("click Canvas/TutorialButton");
		Assert.Contains("NoButton image=- [button] ", host.Run("show Canvas/Stage1ConfirmPanel"));
		host.Run("click Canvas/Stage1ConfirmPanel/MainConfirmPanel/NoButton");
		Assert.True(Closed(host, "Stage1ConfirmPanel"));
	}

	[Fact]
	public void GridHowToPanelsStepAndThePartyButtonShowsTheLockUntilStageOneIsCleared()
	{
		GameHost host = Grid();
		// Help opens the first how-to panel, and its next button swaps it for the second.
		host.Run("click Canvas/HelpButton");
		Assert.False(Closed(host, "TutorialPanel1"));
		host.Run("click Canvas/TutorialPanel1/NextButton");
		Assert.True(Closed(host, "TutorialPanel1"));
		host.Run("click Canvas/TutorialPanel2/CloseButton");
		Assert.True(Closed(host, "TutorialPanel2"));

		// Unlike the map, the grid's party button stays pressable and opens the not-release panel
		// until stage 1 is cleared.
		host.Run("click Canvas/PartyButton");
		Assert.False(Closed(host, "NotReleasePanel"));
		host.Run("click Canvas/NotReleasePanel/Window/CloseButton");
		Assert.True(Closed(host, "NotReleasePanel"));

		AssertLoads("Party0", Grid(Cleared(1)), "click Canvas/PartyButton", "wait 1");
	}
}
