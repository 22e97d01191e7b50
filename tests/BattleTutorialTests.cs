using System.Linq;
using Host;
using Xunit;
using static TestHelpers;

public class BattleTutorialTests
{
	const string Next = "click Canvas/Tutorial/NextButton";

	static GameController Game { get { return Helper.gameController; } }

	/// <summary>A save with stage N chosen and Ashigaru in the party; `Battle` loaded, waited until the first hint.</summary>
	static GameHost Start(int stage, float wait = 6f)
	{
		GameHost host = new GameHost("Battle", save: () =>
		{
			MySavedataManager.currentStage = stage;
			MySavedataManager.SetpartyListN(0, "Ashigaru");
		});
		host.Run("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
		return host;
	}

	/// <summary>Runs the commands (each next click followed by a second's wait), then shows the screen.</summary>
	static string Show(GameHost host, params string[] commands)
	{
		foreach (string command in commands)
		{
			host.Run(command);
			if (command == Next) host.Run("wait 1");
		}
		return host.Run("show");
	}

	/// <summary>The tutorial's end: hints and next button gone, navigator home, pause button back, the game running.</summary>
	static void Ended(GameHost host, string shown)
	{
		Has(shown, "Canvas/PauseButton image=button_pause [button]", "Tutorial/Navi image=navigator at (-1200, -250)");
		Lacks(shown, "Tutorial/Info", "Tutorial/Panel", "Tutorial/NextButton");
		float timer = Game.timer;
		host.Run("wait 1");
		Assert.InRange(Game.timer - timer, 0.9f, 1.1f);
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void Stage1TeachesSummoningPausesForTheRulesThenPointsFromTheUnlockToTheParty()
	{
		GameHost host = Start(1);
		string shown = Show(host);
		Has(shown, "Tutorial/Navi image=navigator at (-750, -250)", "Tutorial/Info1/Text", "Tutorial/NextButton image=- [button]");
		Lacks(shown, "Canvas/PauseButton");
		Has(Show(host, Next, Next), "Tutorial/Info3/Text text=\"必要な兵糧は\\nユニットによって\\n異なりますぞ\\n\\n<color=red>足軽</color>を配置する場合なら\\n必要な兵糧は\\n10食", "Tutorial/Hand3");
		// Steps that wait for an action hide the next button once the hint has popped in.
		shown = Show(host, Next);
		Has(shown, "Tutorial/Info4/Text", "Tutorial/Hand4");
		Lacks(shown, "Tutorial/NextButton");
		Has(Show(host, "click Canvas/UnitButtons/UnitButton1"), "Tutorial/Info5/Text", "Tutorial/Hand5");
		Has(Show(host, "tap 200 680", "wait 2"), "sprite=Ashigaru_blue", "Tutorial/Info6/Text", "Tutorial/NextButton");
		Assert.True(Game.IsPaused());
		Has(Show(host, Next, Next), "Tutorial/Info8/Text", "Tutorial/Hand8a", "Tutorial/Hand8b");
		shown = Show(host, Next);
		Has(shown, "Tutorial/Info9/Text", "Tutorial/Navi image=navigator at (-1200, -250)");
		Assert.True(Game.IsPlaying());
		// The win, the castle level-up popup, then the new unit's popup opened and closed.
		Has(Show(host, "hold 200 680 60", "wait 10"), "Canvas/Win image=win", "UnitUnlocker/LevelUpPanel");
		shown = Show(host, "click Canvas/SubCanvas/UnitUnlocker/NextButton", "wait 1", "click Canvas/SubCanvas/UnitUnlocker/NextButton", "wait 1");
		Has(shown, "UnitUnlocker/Info10/Text", "UnitUnlocker/NextButton image=- [button] at (500, -320)", "StageClearMenu/Panel/NextButton image=- [button disabled]", "StageClearMenu/Panel/StageButton image=- [button disabled]");
		Lacks(shown, "Tutorial/Info", "UnitUnlocker/InfoPanel");
		shown = Show(host, "click Canvas/SubCanvas/UnitUnlocker/NextButton", "wait 1");
		Has(shown, "UnitUnlocker/Hand11", "StageClearMenu/Panel/PartyButton image=- [button]");
		Lacks(shown, "Info10", "NextButton image=- [button] at (500");
		Assert.Contains("== Party0", Show(host, "click Canvas/SubCanvas/StageClearMenu/Panel/PartyButton", "wait 2"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void Stage2SendsAScriptedWaveAndTeachesTheCastleSkillThroughItsOwnButton()
	{
		GameHost host = Start(2, 7f);
		string shown = Show(host);
		Has(shown, "Tutorial/Info1/Text", "Tutorial/NextButton");
		Assert.InRange(shown.Split('\n').Count(l => l.Contains("sprite=Ashigaru_red")), 20, 22);
		Assert.True(Game.IsPaused());
		shown = Show(host, Next, Next);
		Has(shown, "Tutorial/Hand2", "Canvas/SkillButton image=button_skill [button]");
		Lacks(shown, "Canvas/SkillButton/Block", "Tutorial/Info");
		Assert.True(Game.IsPlaying());
		// Only the tutorial's skill button moves this step on: the next button goes once the hint is in.
		shown = Show(host, "wait 4.5");
		Has(shown, "Tutorial/Info3/Text", "Tutorial/Hand3", "Tutorial/SkillButton image=button_skill [button]");
		Lacks(shown, "Tutorial/NextButton", "Tutorial/Hand2");
		Has(Show(host, "click Canvas/Tutorial/SkillButton", "wait 0.3"), "ShellHolder/Shell1 sprite=shell at (-1");
		shown = Show(host, "wait 3");
		Has(shown, "Tutorial/Info4/Text", "Canvas/SkillButton/Block");
		Lacks(shown, "Tutorial/SkillButton");
		Ended(host, Show(host, Next, Next));
	}

	[Fact]
	public void Stage3ShowsThreePausedPagesOnTheLevelUpButton()
	{
		GameHost host = Start(3);
		Has(Show(host), "Tutorial/Info1/Text", "Tutorial/Hand1", "Tutorial/NextButton");
		Assert.True(Game.IsPaused());
		Has(Show(host, Next, Next), "Tutorial/Info3/Text");
		Ended(host, Show(host, Next));
	}

	[Fact]
	public void Stage4TurnsFourPagesOfOnePanelWithTheCursorShownOnceEachIsIn()
	{
		GameHost host = Start(4);
		Has(Show(host), "Tutorial/Panel/Text text=\"ステージ3で入手した", "Tutorial/Panel/NextCursor", "Tutorial/NextButton");
		Assert.True(Game.IsPaused());
		host.Run(Next);
		string shown = Show(host, "frames 3");
		Has(shown, "Tutorial/Panel/Text text=\"防御ユニットは");
		Lacks(shown, "NextCursor");
		Has(Show(host, "wait 1", Next, Next), "Tutorial/Panel/Text text=\"防御ユニットと", "NextCursor");
		Ended(host, Show(host, Next));
	}

	[Fact]
	public void Stage6ShowsThreePausedPagesAndDropsClicksMadeWhileAPageIsPoppingIn()
	{
		GameHost host = Start(6);
		// The next button is back as the next page starts popping in; a click then does not count.
		host.Run(Next);
		Has(Show(host, Next, "wait 1"), "Tutorial/Info2/Text", "Tutorial/NextButton");
		Assert.True(Game.IsPaused());
		Has(Show(host, Next), "Tutorial/Info3/Text");
		Ended(host, Show(host, Next));
	}
}
