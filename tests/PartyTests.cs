/*
 * Loads the Party0 scene with a prepared save and drives it with drags, taps and clicks on its
 * unit panels and buttons. Each test then reads back the drawn scene, the sounds played and the
 * saved prefs. Every test builds its save through Party and moves or selects panels with Drag and
 * Tap. The tests cover slot placement and locked units, swapping and removal, status panels, the
 * confirm and cancel popups, and the first-visit tutorial. That tutorial starts from an
 * Ashigaru-only party and accepts only Yari's move.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHelpers;

public class PartyTests
{
	/// <summary>
	/// Path prefixes: unit panels sit under Canvas/Units and tutorial objects under
	/// Canvas/Tutorial, so one string serves drag and click commands and matching against show
	/// output.
	/// </summary>
	const string Units = "Canvas/Units/", Tutorial = "Canvas/Tutorial/";

	/// <summary>Party0 with stage 1 cleared, Yari (and the given flags) released, the party tutorial done or not, and the saved party.</summary>
	static GameHost Party(bool tutorialDone, int[] released, params string[] party)
	{
		// stageClear1 and unitReleaseFlag2 are set the same way in every test; only the tutorial
		// flag, the extra release flags and the party come from the arguments.
		return new GameHost("Party0", save: () =>
		{
			MySavedataManager.stageClear1 = 3;
			MySavedataManager.isCompletedPartyTutorial = tutorialDone ? 1 : 0;
			MySavedataManager.unitReleaseFlag2 = 1;
			// Each listed number sets that release flag to 1; a repeated number just sets it
			// again.
			foreach (int n in released) MySavedataManager.SetUnitReleaseFlagN(n, 1);
			// Entry i goes to slot i, and the string "null" marks an empty slot, as the saved
			// prefs also show; with no entries no slot is written, which the missing-party test
			// depends on.
			for (int i = 0; i < party.Length; i++) MySavedataManager.SetpartyListN(i, party[i]);
		});
	}

	/// <summary>
	/// Shorthand for the common case: tutorial done and no release flags beyond the fixed ones.
	/// </summary>
	static GameHost Party(params string[] party) { return Party(true, new int[0], party); }


	/// <summary>Drags a unit panel from its place to (x, y), then lets the drop settle.</summary>
	static string Drag(GameHost host, string unit, string from, string to) { return Do(host, "drag " + Units + unit + " " + from + " " + to, "wait 1"); }

	/// <summary>A short press on a unit panel (selecting it), seen by MyTouch as a tap.</summary>
	static string Tap(GameHost host, string unit) { return Do(host, "drag " + Units + unit + " 960 540 960 540", "wait 0.5"); }

	/// <summary>
	/// If the object is missing, Find returns null and GetComponent throws, so the test fails on
	/// the exception.
	/// </summary>
	static Color TextColor(string path) { return GameObject.Find(path).GetComponent<Text>().color; }

	[Fact]
	public void SavedPartyIsPlacedInTheSlotsAndLockedUnitsCannotBeMoved()
	{
		// Yari in slot 0 and Ashigaru in slot 2, with an empty slot between them, check that each
		// unit lands in its own slot instead of packing left.
		GameHost host = Party("Yari", "null", "Ashigaru", "null", "null");
		string shown = Do(host, "frames 1", "show");
		// Slots lie on y 820 at x 560, 760, 960 and so on, 200 apart. A slotted panel is drawn at
		// scale 1.2, and an unslotted one sits at its home on y 420 at scale 1.
		Assert.Contains(Units + "Yari image=party_Yari scale=(1.2, 1.2, 1) [button] at (560, 820)", shown);
		Assert.Contains(Units + "Ashigaru image=party_Ashigaru scale=(1.2, 1.2, 1) [button] at (960, 820)", shown);
		// Kunoichi has no release flag here, so its panel is a disabled button left at home, and
		// dropping it on a free slot changes nothing.
		Assert.Contains(Units + "Kunoichi image=party_Kunoichi [button disabled] at (560, 420)", shown);
		Assert.Equal(1.2f, GameObject.Find(Units + "Yari").transform.localScale.x);
		Drag(host, "Kunoichi", "560 420", "1160 820");
		Assert.Contains(Units + "Kunoichi image=party_Kunoichi [button disabled] at (560, 420)", Do(host, "show"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void DraggingPlacesSwapsReplacesAndRemovesUnitsWithBounceAndSounds()
	{
		GameHost host = Party("Ashigaru", "null", "null", "null", "null");
		Do(host, "frames 1");
		// From Yari's home at (360, 420) to the second slot at (760, 820); the set sound plays on
		// the drop.
		string output = Do(host, "drag " + Units + "Yari 360 420 760 820", "frames 3");
		Assert.Contains("[Audio] play se03_form_set", output);
		// Three frames after the drop the panel is mid-bounce, between 1.001 and 1.5; a second
		// later it rests at 1.2, checked to three decimals.
		Assert.InRange(GameObject.Find(Units + "Yari").transform.localScale.x, 1.001f, 1.5f);
		Do(host, "wait 1");
		Assert.Equal(1.2f, GameObject.Find(Units + "Yari").transform.localScale.x, 3);
		Assert.Contains(Units + "Yari image=party_Yari scale=(1.2, 1.2, 1) [button] at (760, 820)", Do(host, "show"));
		// Ashigaru from the first slot onto Yari's: the two swap.
		string shown = Drag(host, "Ashigaru", "560 820", "760 820") + Do(host, "show");
		Assert.Contains(Units + "Ashigaru image=party_Ashigaru scale=(1.2, 1.2, 1) [button] at (760, 820)", shown);
		Assert.Contains(Units + "Yari image=party_Yari scale=(1.2, 1.2, 1) [button] at (560, 820)", shown);
		// Yari dropped outside the slots leaves the party and goes home at its own size.
		shown = Drag(host, "Yari", "560 820", "1000 300") + Do(host, "show");
		// A drop outside every slot plays the refusal sound.
		Assert.Contains("[Audio] play se01_button_no", shown);
		Assert.Contains(Units + "Yari image=party_Yari [button] at (360, 420)", shown);
		Assert.Equal(1f, GameObject.Find(Units + "Yari").transform.localScale.x);
		// Yari onto Ashigaru's slot: Ashigaru is replaced and goes home.
		shown = Drag(host, "Yari", "360 420", "770 800") + Do(host, "show");
		Assert.Contains(Units + "Yari image=party_Yari scale=(1.2, 1.2, 1) [button] at (760, 820)", shown);
		// Ashigaru's home is (160, 420), left of Yari's.
		Assert.Contains(Units + "Ashigaru image=party_Ashigaru [button] at (160, 420)", shown);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void TappingAUnitOpensItsFilledStatusPanelOneAtATimeAndItCloses()
	{
		// Release flags 3 and 4 are set alongside Yari's, so Kunoichi, locked in the first test,
		// is tapped here as a live panel.
		GameHost host = Party(true, new[] { 3, 4 }, "Take", "null", "null", "null", "null");
		string shown = Tap(host, "Take") + Do(host, "show");
		// Opening a status panel plays the popup sound and fills the panel from the unit: its
		// model, attack type, name and HP.
		Assert.Contains("[Audio] play se02_popup", shown);
		Assert.Contains("Canvas/StatusPanels/StatusPanelTake image=status_frame at (0, -90)", shown);
		Assert.Contains("StatusPanelTake/MainPanel/TakeModel(Clone) sprite=Take_model", shown);
		Assert.Contains("StatusPanelTake/AttackType sprite=Deffence", shown);
		Assert.Contains("StatusPanelTake/NameText text=\"竹束兵\"", shown);
		Assert.Contains("StatusPanelTake/HPText text=\"800\"", shown);
		// The open panel covers Kunoichi until it is closed.
		Tap(host, "Kunoichi");
		// Tapping Kunoichi did not replace the open Take panel.
		Assert.Contains("StatusPanelTake", Do(host, "show"));
		shown = Do(host, "click Canvas/StatusPanels/StatusPanelTake/CloseButton") + Tap(host, "Kunoichi") + Do(host, "show");
		Assert.DoesNotContain("StatusPanelTake", shown);
		Assert.Contains("StatusPanelKunoichi/MainPanel/KunoichiModel(Clone) sprite=Kunoichi_model", shown);
		Assert.Contains("StatusPanelKunoichi/AttackType sprite=Attack", shown);
		Assert.Contains("StatusPanelKunoichi/CostText text=\"150\"", shown);
		// Each stat text takes its own fixed colour; for example attack speed is (1, 0, 10/255)
		// and range is (0, 202/255, 1).
		Assert.Equal(Color.yellow, TextColor("StatusPanelKunoichi/MoveSpeedText"));
		Assert.Equal(new Color(1f, 0f, 10f / 255f, 1f), TextColor("StatusPanelKunoichi/AttackSpeedText"));
		Assert.Equal(new Color(0f, 202f / 255f, 1f, 1f), TextColor("StatusPanelKunoichi/AttackRangeText"));
		// Ashigaru, left of the panel, comes before Kunoichi, so Kunoichi's panel closes and takes its model with it.
		shown = Tap(host, "Ashigaru") + Do(host, "show");
		Assert.DoesNotContain("StatusPanelKunoichi", shown);
		Assert.Contains("StatusPanelAshigaru/NameText", shown);
		shown = Do(host, "click Canvas/StatusPanels/StatusPanelAshigaru/CloseButton", "show");
		// Closing plays the same refusal sound as a drop outside the slots, and no status panel
		// remains afterwards.
		Assert.Contains("[Audio] play se01_button_no", shown);
		Assert.DoesNotContain("StatusPanel", shown);
		// A tap right after a drag still counts.
		Assert.Contains("StatusPanelYari", Do(host, "drag " + Units + "Yari 360 420 760 820", "click " + Units + "Yari", "wait 0.5", "show"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void ConfirmYesSavesThePartyAndLoadsStageSelect()
	{
		GameHost host = Party("Ashigaru", "null", "null", "null", "null");
		Do(host, "frames 1");
		// Yari in the second slot makes the party non-empty, so the confirm button opens the
		// confirm popup.
		Drag(host, "Yari", "360 420", "760 820");
		string shown = Do(host, "click Canvas/ConfirmButton", "wait 1", "show");
		Assert.Contains("[Audio] play se10_button_show_popup", shown);
		Assert.Contains("Canvas/PartyConfirmPanel/Window/YesButton image=- [button]", shown);
		// No only closes the popup: Yari's slot is not saved, so list 1 still reads null.
		shown = Do(host, "click Canvas/PartyConfirmPanel/Window/NoButton", "show", "prefs");
		Assert.DoesNotContain("PartyConfirmPanel", shown);
		Assert.Contains("SYSTEM_PARTY_LIST1_KEY = null", shown);
		Do(host, "click Canvas/ConfirmButton", "wait 1");
		Assert.Empty(UnityEngine.Engine.errors);
		// Yes writes every slot in order, and StageSelect0 loads within the second.
		string output = Do(host, "click Canvas/PartyConfirmPanel/Window/YesButton", "wait 1", "prefs");
		Assert.Contains("SYSTEM_PARTY_LIST0_KEY = Ashigaru\nSYSTEM_PARTY_LIST1_KEY = Yari\nSYSTEM_PARTY_LIST2_KEY = null", output);
		Assert.Equal("StageSelect0", Application.loadedLevelName);
	}

	[Fact]
	public void EmptyPartyOpensTheCancelPopupAndBackLeavesWithoutSaving()
	{
		GameHost host = Party("Ashigaru", "null", "null", "null", "null");
		Do(host, "frames 1");
		// Removing the only unit leaves the party empty, so confirm opens the cancel popup instead
		// of the confirm one.
		Drag(host, "Ashigaru", "560 820", "1000 300");
		string shown = Do(host, "click Canvas/ConfirmButton", "wait 1", "show");
		Assert.Contains("Canvas/PartyCancelPanel/Window/CloseButton image=- [button]", shown);
		Assert.DoesNotContain("PartyConfirmPanel", shown);
		Assert.DoesNotContain("PartyCancelPanel", Do(host, "click Canvas/PartyCancelPanel/Window/CloseButton", "show"));
		Assert.Empty(UnityEngine.Engine.errors);
		// Back goes to StageSelect0 and leaves the saved party as it was, with Ashigaru in list 0,
		// even though the screen showed none.
		string output = Do(host, "click Canvas/BackButton", "wait 1", "prefs");
		Assert.Contains("SYSTEM_PARTY_LIST0_KEY = Ashigaru", output);
		Assert.Equal("StageSelect0", Application.loadedLevelName);
	}

	[Fact]
	public void FirstVisitTutorialRunsToItsEndAndSavesTheParty()
	{
		// Tutorial not done, with Kunoichi and Take saved but neither released, yet slot 0 shows
		// Ashigaru.
		GameHost host = Party(false, new int[0], "Kunoichi", "Take");
		string shown = Do(host, "frames 1", "show");
		Assert.Contains(Tutorial + "TextWindow/Text text=\"ここでは合戦に連れて行く\\n部隊を編成するでござる\"", shown);
		// While the tutorial runs, the normal confirm and back buttons are disabled, so only its
		// own buttons move it on.
		Assert.Contains("Canvas/ConfirmButton image=- [button disabled]", shown);
		Assert.Contains("Canvas/BackButton image=- [button disabled]", shown);
		Assert.Contains(Units + "Ashigaru image=party_Ashigaru scale=(1.2, 1.2, 1) [button] at (560, 820)", shown);
		// The black panel covers Yari until the tutorial asks for the drag.
		Assert.Contains(Units + "Yari image=party_Yari [button] at (360, 420)", Drag(host, "Yari", "960 540", "760 820") + Do(host, "show"));
		shown = Do(host, "click " + Tutorial + "NextButton", "show");
		Assert.Contains("Text text=\"それでは\\n新たに仲間に加わった\\n<color=red>槍兵</color>を編成してみるでござる\"", shown);
		Assert.Contains(Tutorial + "Hand0", shown);
		shown = Do(host, "click " + Tutorial + "NextButton", "show");
		Assert.Contains("Text text=\"槍兵のアイコンを\\nスライドさせて\\n上の編成枠に入れてくだされ\"", shown);
		// At the drag step the next button and the black panel are gone, which leaves Yari free to
		// drag.
		Assert.DoesNotContain("NextButton", shown);
		Assert.DoesNotContain("BlackPanel", shown);
		Assert.Contains(Tutorial + "Hand1", shown);
		shown = Do(host, "wait 0.2") + Drag(host, "Yari", "360 420", "760 820") + Do(host, "show");
		Assert.Contains("Text text=\"<color=red>確定</color>をタップするでござる\"", shown);
		// The tutorial shows its own confirm button, and it opens the normal confirm popup with a
		// hand pointing at Yes.
		Assert.Contains(Tutorial + "ConfirmButtonTuto image=- [button]", shown);
		Assert.Contains(Tutorial + "Hand2", shown);
		shown = Do(host, "click " + Tutorial + "ConfirmButtonTuto", "wait 1", "show");
		Assert.Contains("Canvas/PartyConfirmPanel/Window/Hand3", shown);
		Assert.DoesNotContain(Tutorial + "Hand2", shown);
		// Yes closes the popup and moves the tutorial on instead of leaving the scene.
		shown = Do(host, "click Canvas/PartyConfirmPanel/Window/YesButton", "show");
		Assert.Contains("Text text=\"編成の手順は\\nこれだけでござる\"", shown);
		Assert.DoesNotContain("PartyConfirmPanel", shown);
		Assert.Contains("Text text=\"それでは\\n引き続き頑張ってくだされ！\"", Do(host, "click " + Tutorial + "NextButton", "show"));
		Assert.Empty(UnityEngine.Engine.errors);
		// The last next click saves the party and the tutorial flag, then loads StageSelect0.
		string output = Do(host, "click " + Tutorial + "NextButton", "wait 1", "prefs");
		Assert.Contains("SYSTEM_PARTY_LIST0_KEY = Ashigaru\nSYSTEM_PARTY_LIST1_KEY = Yari\nSYSTEM_PARTY_LIST2_KEY = null", output);
		Assert.Contains("SYSTEM_PARTY_TUTORIAL = 1", output);
		Assert.Equal("StageSelect0", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialTakesOnlyYariAndPutsItInTheSecondOfTwoSlots()
	{
		GameHost host = Party(false, new[] { 3 });
		// Two next clicks reach the drag step.
		Do(host, "frames 1", "click " + Tutorial + "NextButton", "click " + Tutorial + "NextButton");
		// Kunoichi is released here, as its enabled button shows, yet the tutorial refuses its
		// drag; a Yari drop on the third slot is refused as well.
		Drag(host, "Kunoichi", "560 420", "760 820");
		string shown = Drag(host, "Yari", "360 420", "960 820") + Do(host, "show");
		Assert.Contains(Units + "Kunoichi image=party_Kunoichi [button] at (560, 420)", shown);
		Assert.Contains(Units + "Ashigaru image=party_Ashigaru scale=(1.2, 1.2, 1) [button] at (560, 820)", shown);
		Assert.Contains(Units + "Yari image=party_Yari [button] at (360, 420)", shown);
		Assert.Contains("Text text=\"槍兵のアイコンを", shown);
		// Dropped on Ashigaru's slot, Yari goes into the second.
		shown = Drag(host, "Yari", "360 420", "560 820") + Do(host, "show");
		Has(shown, Units + "Ashigaru image=party_Ashigaru scale=(1.2, 1.2, 1) [button] at (560, 820)", Units + "Yari image=party_Yari scale=(1.2, 1.2, 1) [button] at (760, 820)");
		// Closing the confirm popup in the tutorial brings the hand on the confirm button back.
		shown = Do(host, "click " + Tutorial + "ConfirmButtonTuto", "wait 1", "click Canvas/PartyConfirmPanel/Window/NoButton", "show");
		Assert.DoesNotContain("PartyConfirmPanel", shown);
		Assert.Contains(Tutorial + "Hand2", shown);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void MissingPartyIsFilledWithAshigaruAndConfirmBlinksWhileThePartyIsNotEmpty()
	{
		// With no party saved at all, slot 0 holds Ashigaru after ten frames, and that party is
		// written to the prefs.
		GameHost host = Party();
		string shown = Do(host, "frames 10", "show", "prefs");
		Assert.Contains(Units + "Ashigaru image=party_Ashigaru scale=(1.2, 1.2, 1) [button] at (560, 820)", shown);
		Assert.Contains("SYSTEM_PARTY_LIST0_KEY = Ashigaru\nSYSTEM_PARTY_LIST1_KEY = null", shown);
		// While the party holds a unit, the confirm text's alpha blinks below 1; once the party is
		// empty it stays at 1.
		Assert.InRange(TextColor("Canvas/ConfirmButton/Text").a, 0.4f, 0.9f);
		Drag(host, "Ashigaru", "560 820", "1000 300");
		Do(host, "frames 10");
		Assert.Equal(1f, TextColor("Canvas/ConfirmButton/Text").a);
		Assert.Empty(UnityEngine.Engine.errors);
	}
}
