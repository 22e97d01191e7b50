/*
 * Tests the battle rules end to end: the intro, HUD money and levels, summoning from party
 * buttons, enemy waves and the spawner's lane choice, lane bookkeeping and targeting, spot
 * capture, the castle skill, combat, and the win, star and loss outcomes. Start writes a save
 * (party tutorial done, chosen stage, comma-separated party, then optional extra setup) and loads
 * either the Battle scene or a named Stage scene without waiting for play; Play then steps until
 * play begins. Put, Spawn, Spot and Lanes let a test place units, queue spawns and read lanes
 * directly, alongside the scripted commands it runs through the host.
 */
using System;
using System.Linq;
using Host;
using Host.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHelpers;

public class BattleTests
{
	static GameController Game { get { return Helper.gameController; } }

	/// <summary>A save with the party tutorial done, the party and the stage chosen; the scene loaded.</summary>
	static GameHost Start(int stage = 7, string scene = "Battle", string party = "Ashigaru,Yari", Action more = null)
	{
		GameHost host = new GameHost(scene, save: () =>
		{
			MySavedataManager.isCompletedPartyTutorial = 1;
			MySavedataManager.currentStage = stage;
			string[] names = party.Split(',');
			// Slot i gets names[i], so "Ashigaru,,Yari" writes an empty name into slot 1.
			for (int i = 0; i < names.Length; i++) MySavedataManager.SetpartyListN(i, names[i]);
			if (more != null) more();
		});
		host.Frames(2);
		return host;
	}

	/// <summary>
	/// The loop has no bound: if play never starts, the test hangs.
	/// </summary>
	static void Play(GameHost host) { while (!Game.IsPlaying()) host.Frames(1); }

	/// <summary>
	/// Matches are counted per line of the shown text, so each matching object line counts once.
	/// </summary>
	static int Count(string shown, string what) { return shown.Split('\n').Count(l => l.Contains(what)); }

	/// <summary>A unit summoned as the spawner does (enforced), then set exactly on (x, y).</summary>
	static UnitController Put(object prefab, float x, float y)
	{
		// The prefab may be a GameObject or a Resources path. For a string, "as" gives null and
		// the path is loaded instead. The assertion fails the test if NewUnit refuses the unit.
		Assert.True(Game.NewUnit(prefab as GameObject ?? Resources.Load<GameObject>((string)prefab), new Vector3(x, y, 0f), true));
		// The new unit is taken to be the spawner's last child.
		Transform parent = Helper.unitSpawner.transform, unit = parent.GetChild(parent.childCount - 1);
		unit.position = new Vector3(x, y, 0f);
		return unit.GetComponent<UnitController>();
	}

	static void Spawn(string unit, LineType type, int line, SpawnCondition c = 0, SpawnConditionOperator op = 0, float value = 0)
	{
		// Defaults of 0 give the first SpawnCondition and operator values. Each call queues one
		// red unit.
		Helper.unitSpawner.AddSpawnInfo(new SpawnInfo { prefab = BattleUnits.Red(unit), lineType = type, line = line, condition = c, conditionOperator = op, conditionValue = value, count = 1 });
	}

	static SpotController Spot(int n) { return GameObject.Find("Spots/Spot" + n).GetComponent<SpotController>(); }

	static int[] Lanes(string name)
	{
		// Takes the lane of every unit whose name starts with the given text, with duplicates
		// removed. A one-element result means all such units share that lane.
		return UnityEngine.Object.FindObjectsOfType<UnitController>().Where(u => u.name.StartsWith(name)).Select(u => Game.GetLineNumber(u.transform.position)).Distinct().ToArray();
	}

	[Fact]
	public void IntroShowsStageAndCastlesThenDepartsWithBattleMusic()
	{
		GameHost host = Start();
		// The intro opens at the zoomed-out view (7, -1.5, -13). By 3.3 s, with the departure call
		// shown, the camera is at (0, -1.5, -10) and the battle music is playing.
		Has(Show(host), "== Stage 7", "CenterText text=\"ステージ 7\"", "Main Camera camera at (7, -1.5, -13)");
		Has(Show(host, "wait 3.3"), "CenterText text=\"出陣！\"", "Main Camera camera at (0, -1.5, -10)");
		Assert.Equal(SoundIndex.bgm01_battle, MySampleSoundManager.Instance.BGMIndexInPlaying);
		Play(host);
		Assert.DoesNotContain("CenterText", Show(host));
	}

	[Fact]
	public void HudCountsTimeAndMoneyByLevelAndLevelsUpToTen()
	{
		GameHost host = Start();
		Play(host);
		// The level-up button is blocked at first and unblocked by 2.1 s.
		Assert.Contains("LevelUpButton/Block", Show(host));
		string shown = Show(host, "wait 2.1");
		Has(shown, "TimeText text=\"0:02\"", "Money/Text text=\"31\"");
		Assert.DoesNotContain("LevelUpButton/Block", shown);
		Has(Show(host, "click Canvas/LevelUpButton"), "LevelUpButton/Text text=\"食40\"", "LevelUpButton/Level text=\"Lv 2\"");
		float money = Game.money;
		host.Run("wait 1");
		// The range allows for frame steps at the level-2 income of about 20 per second.
		Assert.InRange(Game.money - money, 19.9f, 20.1f);
		// The first click took the level to 2, and eight more reach 10. The ninth click lands on
		// MAX, so the 999 set before it stays unspent.
		for (int i = 0; i < 9; i++)
		{
			Game.money = 999f; // what a long battle gathers
			host.Run("click Canvas/LevelUpButton");
		}
		Has(Show(host), "LevelUpButton/Text text=\"<color=red>MAX</color>\"", "Money/Text text=\"999\"");
		Assert.Equal(10, Game.level);
	}

	[Fact]
	public void PartyButtonsSummonOnTheFieldInRangeWhenAffordable()
	{
		GameHost host = Start(party: "Ashigaru,,Yari");
		Play(host);
		string shown = Show(host);
		// The empty slot gives no button, so Yari becomes UnitButton2 at a cost of 20, and there
		// is no third button.
		Has(shown, "UnitButton1 image=Ashigaru_icon_0", "UnitButton1/Text text=\"10\"", "UnitButton2/Text text=\"20\"");
		Assert.DoesNotContain("UnitButton3", shown);
		// Money for Ashigaru but not yet for Yari: Yari's button is tinted grey.
		Has(Show(host, "wait 1"), "UnitButton1 image=Ashigaru_icon_0 [button] at (-400, -10)", "UnitButton2 image=Yari_icon_0 color=(0.5, 0.5, 0.5, 1) [button]");
		// Selecting a party button raises it from y -10 to 10.
		Assert.Contains("UnitButton1 image=Ashigaru_icon_0 [button] at (-400, 10)", Show(host, "tap 200 680", "click Canvas/UnitButtons/UnitButton1"));
		// A tap at x 1500 is outside the summon range, so no unit appears.
		Assert.Equal(0, Count(Show(host, "tap 1500 680"), "sprite=Ashigaru_blue"));
		// Two taps at one point leave exactly one unit shown at x -8.
		Assert.Equal(1, Count(Show(host, "tap 200 680", "tap 200 680"), "sprite=Ashigaru_blue at (-8."));
		// Holding for 3 s summons repeatedly. The 4–7 range allows for money timing.
		Assert.InRange(Count(Show(host, "hold 200 680 3"), "sprite=Ashigaru_blue"), 4, 7);
		// Screen y 680 maps to lane 2 for every unit summoned.
		Assert.Equal(new[] { 2 }, Lanes("Ashigaru_blue"));
		// A finger whose id is not its place among the touches summons where it is held.
		int summoned = Count(Show(host), "sprite=Ashigaru_blue");
		// The only touch has fingerId 1 while sitting at index 0. Calling SetTouches with no
		// arguments afterwards clears the touches, which releases it.
		Input.SetTouches(new Touch { fingerId = 1, position = new Vector2(200, 680) });
		host.Run("wait 1");
		Input.SetTouches();
		Assert.True(Count(Show(host, "frames 1"), "sprite=Ashigaru_blue") > summoned);
		Assert.Equal(new[] { 2 }, Lanes("Ashigaru_blue"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void WavesStreamOverLanesAndAnswerTheLaneWhereThePlayerMasses()
	{
		GameHost host = Start();
		Play(host);
		string shown = Show(host, "wait 20");
		// Over 20 s, five to seven red Ashigaru arrive across more than one lane, and no Yari yet.
		Assert.InRange(Count(shown, "sprite=Ashigaru_red"), 5, 7);
		Assert.True(Lanes("Ashigaru_red").Length > 1);
		Assert.DoesNotContain("Yari_red", shown);
		// Show's text is discarded here; the call only runs the commands. Massing Ashigaru on lane
		// 2 draws a red Yari onto that lane.
		Show(host, "click Canvas/UnitButtons/UnitButton1", "hold 200 680 2", "wait 0.5");
		Assert.Equal(new[] { 2 }, Lanes("Yari_red"));
	}

	[Fact]
	public void SpawnerRanksLanesAndSpawnsOnlyWhenItsConditionHolds()
	{
		GameHost host = Start(scene: "Stage 7");
		Play(host);
		// By the lane rule shown at 744, this puts three units in lane 0 (y -2), two in lane 1 (y
		// -1) and one in lane 3 (y 1).
		foreach ((float x, float y) in new[] { (-10f, -2f), (-11f, -2f), (-12f, -2f), (-10f, -1f), (-11f, -1f), (-8f, 1f) }) Put("Ashigaru_blue", x, y);
		// Eight frames pass first so that the lanes count these units before any spawn info is
		// added.
		host.Frames(8);
		// With MostPlayer, line is a rank: lane 0 holds 3, lane 1 holds 2 and lane 3 holds 1, so
		// rank 1 gives lane 1.
		Spawn("Uma", LineType.MostPlayer, 1);
		Spawn("Oni", LineType.Exact, 0, SpawnCondition.PlayerCount, SpawnConditionOperator.Greater, 2);
		// Only the lane-0 Oni appears. The PlayerCount > 2 condition holds for lane 0's three
		// units but not lane 1's two.
		Spawn("Oni", LineType.Exact, 1, SpawnCondition.PlayerCount, SpawnConditionOperator.Greater, 2);
		// Rank 0 closest to the enemy castle is lane 3, whose unit at x -8 is the furthest
		// forward. The lane-4 Ninja's condition does not hold, so Ninja_red appears in lane 3
		// only.
		Spawn("Ninja", LineType.ClosestToEnemyCastle, 0);
		Spawn("Ninja", LineType.Exact, 4, SpawnCondition.DistanceToEnemyCastle, SpawnConditionOperator.Less, 100);
		host.Frames(3);
		// Single throws unless each red name occupies exactly one lane.
		Assert.Equal(new[] { 1, 0, 3 }, new[] { "Uma_red", "Oni_red", "Ninja_red" }.Select(n => Lanes(n).Single()));
		Assert.Contains("sprite=Uma_red at (21.9", Show(host));
	}

	[Fact]
	public void UnitsAreHeldByLaneTagAndTypeAndTargetTheNearestRivalSpotOrDefenseAhead()
	{
		GameHost host = Start(scene: "Stage 7");
		// Lanes are one unit tall and centred on y -2 to 2: -2.4 rounds to lane 0, 0.4 to lane 2,
		// 0.6 to lane 3, and ±2.6 fall outside, giving -1.
		Assert.Equal(new[] { -1, 0, 0, 2, 3, 4, -1 }, new[] { -2.6f, -2.4f, -2f, 0.4f, 0.6f, 2.4f, 2.6f }.Select(y => Game.GetLineNumber(new Vector3(0f, y, 0f))));
		// NewUnit refuses a position whose lane is -1, even when forced.
		Assert.False(Game.NewUnit(BattleUnits.Red("Ashigaru"), new Vector3(10f, 2.6f, 0f), true));
		UnitController mid = Put("Ashigaru_blue", -10f, 0f), low = Put("Ashigaru_blue", -10f, -2f), guard = Put("Take_blue", -11f, 1f);
		UnitController shield = Put("Take_red", -7.5f, 0f), near = Put("Ashigaru_red", -4f, 0f), behind = Put("Ashigaru_red", -12f, 0f);
		UnitController lowNear = Put("Ashigaru_red", -3f, -2f), close = Put("Ashigaru_blue", -1.3f, 0f), boss = Put(BattleUnits.Boss, 10f, 1f);
		Put("Ashigaru_red", 2f, -2f);
		host.Frames(40);
		// Take units are defence and stay out of the offence lines. Each side's lane list starts
		// with its most advanced unit: the player's close (x -1.3) before mid (x -10), and the
		// enemy's behind (x -12) before near (x -4).
		Assert.Equal(new[] { close.transform, mid.transform }, Game.playerOffenseLines[2]);
		Assert.Equal(new[] { behind.transform, near.transform }, Game.enemyOffenseLines[2]);
		// The boss, at y 1, is counted as offence in lane 3.
		Assert.Equal(new[] { guard.transform, shield.transform, boss.transform }, new[] { Game.playerDefenseUnits.Single(), Game.enemyDefenseUnits.Single(), Game.enemyOffenseLines[3].Single() });
		// Player offence is mid, low and close (3). Enemy offence is near, behind, lowNear, the
		// boss and the unit at (2, -2) (5).
		Assert.Equal(new[] { 3, 5 }, new[] { Game.playerOffenseUnitCount, Game.enemyOffenseUnitCount });
		Func<UnitController, Transform> target = u => Game.GetTarget(u.transform.GetInstanceID());
		// mid meets the defending shield at -7.5 before near at -4. low takes lowNear at x -3
		// rather than the unit at x 2. The guard takes the nearest enemy in any lane, behind at
		// √2. near takes Spot 1. behind has nothing ahead of it.
		Assert.Equal(new[] { shield.transform, lowNear.transform, behind.transform, Spot(1).transform, null }, new[] { mid, low, guard, near, behind }.Select(target));
		Func<UnitController, Transform, float> distance = (u, to) => Helper.DistanceBetween(u.transform, to);
		// mid to near is 6 = -4 - (-10).
		Assert.Equal(new[] { 8.5f, 1.5f, 6f }, new[] { distance(mid, Spot(4).transform), distance(near, Spot(1).transform), distance(mid, near.transform) });
		// The guard at (-11, 1) to near at (-4, 0) is √(7² + 1²) = √50.
		Assert.Equal((float)Math.Sqrt(50), distance(guard, near.transform), 4);
		// Infinity is returned for a null target and for each pair shown here, including mid and
		// lowNear, which sit in lanes 2 and 0.
		Assert.All(new[] { distance(mid, Spot(1).transform), distance(close, Spot(4).transform), distance(mid, lowNear.transform), distance(mid, null) }, d => Assert.Equal(float.PositiveInfinity, d));
		close.TakeDamage(1000f);
		boss.TakeDamage(1e6f);
		// Killing the boss sets bossDead at once.
		Assert.True(close.dying && boss.dying && Game.bossDead);
		// Dying units leave their lane lists and the offence counts straight away (3 → 2 and 5 →
		// 4).
		Assert.Equal(new[] { mid.transform }, Game.playerOffenseLines[2]);
		Assert.Empty(Game.enemyOffenseLines[3]);
		Assert.Equal(new[] { 2, 4 }, new[] { Game.playerOffenseUnitCount, Game.enemyOffenseUnitCount });
	}

	[Fact]
	public void SpotsChangeOwnerWhenASideHpRunsOutAndMoveTheRanges()
	{
		GameHost host = Start(scene: "Stage 7");
		SummonRangeController range = Helper.summonRangeController;
		// The summon ranges start at x -4 for the player and 4 for the enemy.
		Assert.Equal(new[] { -4f, 4f }, new[] { range.playerRange, range.enemyRange });
		Transform player = Put("Ashigaru_blue", -3f, 0f).transform, enemy = Put("Ashigaru_red", 3f, 0f).transform;
		SpotController spot = Spot(4);
		// 299 damage leaves the spot neutral. 300 from each side then makes it the player's on the
		// next frame.
		spot.TakeDamage(299f, player);
		host.Frames(1);
		Assert.Equal(SpotOccupant.Neutral, spot.occupant);
		spot.TakeDamage(1f, player);
		spot.TakeDamage(300f, enemy);
		Assert.Contains("Spots/Spot4 sprite=spot_player at (-1, 0, 0)", Show(host, "frames 1"));
		// Owning Spot 4 moves the player's range up to 0.
		Assert.Equal(0f, range.playerRange);
		// Spot 4's minimap marker sits at -1 × 15 = -15, the same factor as the camera window.
		Transform mini = GameObject.Find("Canvas/MiniMap").transform.Cast<Transform>().First(t => t.localPosition.x == -15f);
		Assert.Equal(spot.playerColor, mini.GetComponent<Image>().color);
		spot.TakeDamage(300f, player);
		// Player damage on a player-owned spot leaves its player HP at 300.
		Assert.Equal(300f, spot.HPForPlayer);
		Spot(1).TakeDamage(300f, enemy);
		host.Frames(1);
		// Losing Spot 1 to the enemy pulls the player's range back to -15.
		Assert.Equal(-15f, range.playerRange);
		// The enemy's range is still 4, so a red unit is allowed at x 4 but not at 3.9.
		Assert.Equal(new[] { false, true }, new[] { 3.9f, 4f }.Select(x => range.IsInRange(BattleUnits.Red("Ashigaru"), new Vector3(x, 0f, 0f))));
		Play(host);
		Assert.Contains("SummonRange sprite=summon_range at (-15, 0, 0)", Show(host, "wait 1.5"));
	}

	[Fact]
	public void CastleSkillFillsOverItsCooldownThenShellsHitNearEnemies()
	{
		GameHost host = Start();
		Play(host);
		// Fifteen seconds in, the block still shows with fill 0.5.
		Assert.Contains("SkillButton/Block image=- color=(0, 0, 0, 0.5) fill=0.5", Show(host, "wait 15"));
		// Clicking while it is still filling fires nothing; the shell stays parked at -99999.
		Assert.Contains("ShellHolder/Shell1 sprite=shell at (-99999", Show(host, "click Canvas/SkillButton", "wait 0.5"));
		// By 30.5 s the skill is ready.
		Assert.DoesNotContain("SkillButton/Block", Show(host, "wait 15"));
		UnitController close = Put("Ashigaru_red", -15f, 0f), far = Put("Ashigaru_red", -5f, -1f);
		host.Frames(30);
		// With enemies on the field, the shell flies toward the near one, and the skill starts
		// filling again.
		Assert.Contains("ShellHolder/Shell1 sprite=shell at (-1", Show(host, "click Canvas/SkillButton", "wait 0.3"));
		Assert.Contains("SkillButton/Block", Show(host, "wait 2"));
		Assert.True(close.dying);
		// The shell hits only the unit near the castle; the one at x -5 keeps full HP.
		Assert.Equal(far.MaxHP, far.HP);
	}

	[Fact]
	public void RangedShootBulletsMeleeHitsAtTheEventTheLoserDiesAndSpritesSortByHeight()
	{
		GameHost host = Start(scene: "Stage 7");
		UnitController archer = Put("Yumi_blue", -10f, 2f), raider = Put("Ashigaru_red", -7f, 2f);
		Play(host);
		// Lower sprites draw on top: 5000 orders per unit of height.
		Assert.Equal(-10000, archer.transform.Find("Body").GetComponent<SpriteRenderer>().sortingOrder);
		// The arrow is shown within 0.5 s, it hits by 1 s (raider at 60 HP), and the raider's
		// melee event brings the archer to 50 by 2.3 s.
		Assert.Contains("sprite=Yumi_bullet", Show(host, "wait 0.5"));
		host.Run("wait 0.5");
		Assert.Equal(60f, raider.HP);
		host.Run("wait 1.3");
		Assert.Equal(50f, archer.HP);
		host.Run("wait 3");
		Assert.True(raider.dying);
		// Five seconds after dying, the raider's minimap dot is gone.
		Assert.Equal(0, Count(Show(host, "wait 5"), "MiniEnemy(Clone) image=minimap_dot at (-"));
		// The comparison uses Unity's overloaded ==, so a destroyed object equals null.
		Assert.True(raider == null);
	}

	[Fact]
	public void SummoningAllAlongWinsWithMedalsSaveUnlockPopupsAndNextStage()
	{
		// Authenticating in the save step lets the win post a score to Social.
		GameHost host = Start(more: () => Social.localUser.Authenticate(null));
		Play(host);
		// After 25 s of summoning, Spot 4 is taken. The summon range line ends at its sprite,
		// unlike the "at (-15, 0, 0)" form in the spot test.
		Has(Show(host, "click Canvas/UnitButtons/UnitButton1", "hold 200 680 25"), "Spots/Spot4 sprite=spot_player", "SummonRange sprite=summon_range\n");
		string shown = Show(host, "hold 200 680 40", "wait 10");
		Has(shown, "EnemyCastleHP/Slider slider=0", "Canvas/Win image=win", "StageClearMenu/Panel/NextButton", "LevelUpPanel/Text text=\"城Lv　　2 → 3");
		Assert.Equal(3, Count(shown, "image=medal_gold"));
		// A clear value of 7 holds all three star bits, matching the three gold medals. The score
		// posted is the medal count, 3.
		Has(host.Run("prefs"), "SYSTEM_STAGE7_CLEAR_KEY = 7", "SYSTEM_EXP_KEY = 70", "SYSTEM_WIN_COUNTER = 1", "ACHIEVEMENT_4 = 1", "ACHIEVEMENT_12 = 1");
		Assert.Equal(3, Social.Scores.Last().score);
		// The first Next closes the level-up panel and shows the unlock info. The second Next
		// closes the unlocker.
		shown = Show(host, "click Canvas/SubCanvas/UnitUnlocker/NextButton");
		Assert.DoesNotContain("LevelUpPanel", shown);
		Has(shown, "InfoPanel/Text text=\"やぐら砲台が使える", "StageClearMenu/Panel/NewText text=\"NEW\"");
		Assert.DoesNotContain("UnitUnlocker", Show(host, "click Canvas/SubCanvas/UnitUnlocker/NextButton"));
		Assert.Contains("CenterText text=\"ステージ 8\"", Show(host, "click Canvas/SubCanvas/StageClearMenu/Panel/NextButton", "wait 1.5"));
		Assert.Empty(UnityEngine.Engine.errors);
	}

	[Fact]
	public void StarsFollowTheTimeBossAndCastleRulesAndAreOredIntoTheSave()
	{
		GameHost host = Start(scene: "Stage 7", more: () => MySavedataManager.SetStageClearN(7, 4));
		Play(host);
		Game.timer = 121f;
		// One below half of the castle's HP, which fails the rule that the half-HP case at 865
		// meets.
		Game.playerCastleHP = Game.playerCastleMaxHP / 2f - 1f;
		Game.PlayerWin();
		// The save was 4 and the result is 5 = 4 | 1. The saved bit stays, this win adds bit 1,
		// and one gold medal is shown.
		Assert.Equal(5, (int)MySavedataManager.GetStageClearN(7));
		string shown = Show(host, "wait 6");
		Assert.Contains("Win/Medal1 image=medal_gold", shown);
		Assert.Equal(2, Count(shown, "image=medal_silver"));
		host = Start(15, "Stage 15");
		Play(host);
		Game.timer = 500f;
		Game.playerCastleHP = Game.playerCastleMaxHP / 2f;
		Game.bossDead = true;
		Game.PlayerWin();
		// Meeting all the rules on stage 15 gives 7. That stage shows the all-clear menu instead
		// of the stage clear menu.
		Assert.Equal(7, (int)MySavedataManager.GetStageClearN(15));
		shown = Show(host, "wait 6");
		Assert.Contains("StageAllClearMenu/Panel/TitleButton", shown);
		Assert.DoesNotContain("StageClearMenu", shown);
	}

	[Fact]
	public void DoingNothingLetsTheWavesBreakTheCastleAndLoses()
	{
		GameHost host = Start();
		Play(host);
		host.Run("wait 55");
		// After 55 s of doing nothing, the castle is hurt but still standing.
		Assert.InRange(Helper.guiController.playerCastleHPSlider.value, 0.01f, 0.99f);
		string shown = Show(host, "wait 30");
		Has(shown, "PlayerCastleHP/Slider slider=0", "Canvas/Lose image=lose", "StageFailedMenu/Panel/RetryButton", "TimeText text=\"1:0");
		Assert.Contains("SYSTEM_LOSE_COUNTER = 1", host.Run("prefs"));
		// A loss raises the lose counter and writes no clear key.
		Assert.DoesNotContain("SYSTEM_STAGE7_CLEAR_KEY", host.Run("prefs"));
		Assert.Empty(UnityEngine.Engine.errors);
	}
}
