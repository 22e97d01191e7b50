// The battle: `Battle` (BattleSceneLoader, which loads `Stage N`) and `Stage 1` … `Stage 15`, all
// from one builder: the field under the lanes with TouchController, GameController, the HUD canvas
// with GUIController, MenuController and its menus, HelpController, UnitUnlocker, the summon range,
// the spawner with the stage's waves, the castle's shells, the minimap and the spots.
using System;
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Battle
	{
		public const int StageCount = 15;

		/// <summary>The parts of a stage scene that later additions hang their objects on.</summary>
		public class Stage
		{
			public int number;
			public Transform canvas, subCanvas;
			public GameController game;
			public GUIController gui;
			public MenuController menu;
			public HelpController help;
			public TouchController touch;
		}

		/// <summary>Builders of further parts of every stage scene (pause, help and recording controls,
		/// the tutorials), run in order at the end of the stage's build, before Awake.</summary>
		public static readonly List<Action<Stage>> Additions = new List<Action<Stage>>();

		public static void Register()
		{
			UnityEngine.Engine.RegisterScene("Battle", BuildLoader);
			for (int n = 1; n <= StageCount; n++)
			{
				int stage = n;
				UnityEngine.Engine.RegisterScene("Stage " + stage, () => BuildStage(stage));
			}
		}

		static void BuildLoader()
		{
			Common.MainCamera();
			Build.Go("BattleSceneLoader").AddComponent<BattleSceneLoader>();
		}

		static void BuildStage(int number)
		{
			Stage s = new Stage { number = number };
			Common.MainCamera();
			Common.Events();
			Common.Fade();
			Common.Sound();
			Field(s);
			Controllers(s);
			Hud(s);
			Menus(s);
			Unlocker(s);
			foreach (Action<Stage> addition in Additions) addition(s);
		}

		/// <summary>The ground with the collider a tap on the field hits (z = 0 in front), TouchController
		/// with its gestures, the castles, and the spots: a player column, a neutral one and an enemy one,
		/// each on the middle lane and between the two outer pairs of lanes (y = ±1.5 counts for both).</summary>
		static void Field(Stage s)
		{
			GameObject field = Build.Go("Field");
			field.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("field");
			BoxCollider box = field.AddComponent<BoxCollider>();
			box.center = new Vector3(0f, 0f, 0.5f);
			box.size = new Vector3(60f, 5f, 1f);
			field.AddComponent<PressGesture>();
			field.AddComponent<ReleaseGesture>();
			field.AddComponent<TapGesture>();
			field.AddComponent<LongPressGesture>();
			field.AddComponent<PanGesture>();
			field.AddComponent<ScaleGesture>();
			s.touch = field.AddComponent<TouchController>();

			Build.Go("PlayerCastle", null, -20f, 0f, 1f).AddComponent<SpriteRenderer>().sprite = Assets.Sprite("castle_player");
			Build.Go("EnemyCastle", null, 20f, 0f, 1f).AddComponent<SpriteRenderer>().sprite = Assets.Sprite("castle_enemy");

			Transform spots = Build.Go("Spots").transform;
			for (int i = 0; i < SpotPlaces.GetLength(0); i++)
			{
				float x = SpotPlaces[i, 0];
				Spot(spots, "Spot" + (i + 1), x, SpotPlaces[i, 1], x < -2f ? SpotOccupant.Player : x > 2f ? SpotOccupant.Enemy : SpotOccupant.Neutral);
			}
		}

		/// <summary>x, y of the spots. In the player's and the neutral column the middle lane's spot is
		/// the leftmost, so the summon range (grown over the player's spots from the left) holds while it does.</summary>
		static readonly float[,] SpotPlaces = { { -6f, 0f }, { -5f, -1.5f }, { -5f, 1.5f }, { -1f, 0f }, { 0f, -1.5f }, { 0f, 1.5f }, { 6f, 0f }, { 5f, -1.5f }, { 5f, 1.5f } };

		static void Spot(Transform parent, string name, float x, float y, SpotOccupant occupant)
		{
			GameObject go = Build.Go(name, parent, x, y);
			go.tag = "Spot";
			go.AddComponent<SpriteRenderer>();
			SpotController spot = go.AddComponent<SpotController>();
			spot.occupant = occupant;
			spot.neutralSpotImage = Assets.Sprite("spot_neutral");
			spot.playerSpotImage = Assets.Sprite("spot_player");
			spot.enemySpotImage = Assets.Sprite("spot_enemy");
			spot.neutralColor = new Color(0.7f, 0.7f, 0.7f, 1f);
			spot.playerColor = new Color(0.2f, 0.4f, 1f, 1f);
			spot.enemyColor = new Color(1f, 0.2f, 0.2f, 1f);
		}

		/// <summary>GameController and its effects, the summon range marker, the spawner with the stage's
		/// waves (parent of every summoned unit), and the castle's shells (the last one launches the skill).</summary>
		static void Controllers(Stage s)
		{
			s.game = Build.Go("GameController").AddComponent<GameController>();
			s.game.summonEffect = BattleUnits.SummonEffect;
			s.game.skillEffect = BattleUnits.SkillEffect;
			s.game.brokenEffect = BattleUnits.BrokenEffect;
			s.game.goldenMedal = Assets.Sprite("medal_gold");

			GameObject range = Build.Go("SummonRange", null, -15f, 0f, 0f);
			range.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("summon_range");
			range.AddComponent<Animator>();
			range.AddComponent<SummonRangeController>();

			Build.Go("UnitSpawner").AddComponent<UnitSpawner>().infoList = BattleWaves.For(s.number);

			ShellHolder holder = Build.Go("ShellHolder", null, -20f, 0f, 0f).AddComponent<ShellHolder>();
			holder.shellControllers = new List<ShellController>();
			for (int i = 0; i < 3; i++)
			{
				GameObject go = Build.Go("Shell" + (i + 1), holder.transform, 0f, 1.5f + i * 0.5f);
				go.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("shell");
				ShellController shell = go.AddComponent<ShellController>();
				shell.isLauncher = i == 2;
				shell.targetPosition = new Vector3(6f, 3f + i * 0.5f, 0f);
				shell.launchEffect = BattleUnits.LaunchEffect;
				holder.shellControllers.Add(shell);
			}
		}

		/// <summary>The HUD canvas and everything GUIController names; the minimap; the sub-canvas the
		/// menus sit on.</summary>
		static void Hud(Stage s)
		{
			GameObject canvas = Build.Canvas();
			s.canvas = canvas.transform;
			GUIController gui = s.gui = canvas.AddComponent<GUIController>();
			Transform c = canvas.transform;

			gui.playerCastleHPSlider = HpSlider("PlayerCastleHP", c, -500f);
			gui.enemyCastleHPSlider = HpSlider("EnemyCastleHP", c, 500f);
			GameObject top = Build.Ui("Top", c, 0f, 500f, 300f, 80f);
			gui.timeText = Build.Text("TimeText", top.transform, "0:00", 0f, -10f);
			gui.pauseButton = Build.Button("PauseButton", c, null, null, 880f, 480f);
			gui.pauseButton.image.sprite = Assets.Sprite("button_pause");
			gui.PauseButtonRange = Build.Button("PauseButtonRange", c, null, null, 860f, 460f);
			gui.PauseButtonRange.image.color = new Color(1f, 1f, 1f, 0f);

			Image money = Build.Image("Money", c, "money_frame", -800f, -300f, 200f, 60f);
			gui.moneyText = Build.Text("Text", money.transform, "0");
			gui.levelUpButton = Build.Button("LevelUpButton", c, null, null, -800f, -440f);
			gui.levelUpButton.image.sprite = Assets.Sprite("button_levelup");
			gui.levelUpText = Build.Text("Text", gui.levelUpButton.transform, "", 0f, -20f);
			gui.levelText = Build.Text("Level", gui.levelUpButton.transform, "", 0f, 20f);
			gui.levelUpButtonBlock = Block(gui.levelUpButton.transform).gameObject;
			gui.levelUpButtonAnim = gui.levelUpButton.gameObject.AddComponent<Animator>();
			gui.skillButton = Build.Button("SkillButton", c, null, null, 800f, -440f);
			gui.skillButton.image.sprite = Assets.Sprite("button_skill");
			gui.skillButtonBlock = Block(gui.skillButton.transform).rectTransform;
			gui.skillButtonAnim = gui.skillButton.gameObject.AddComponent<Animator>();

			Transform units = Build.Ui("UnitButtons", c, 0f, -460f, 1000f, 160f).transform;
			gui.unitButtons = new List<Button>();
			for (int i = 0; i < 5; i++)
			{
				Button button = Build.Button("UnitButton" + (i + 1), units, null, "", -400f + i * 200f, -10f);
				GameObject self = button.gameObject;
				button.onClick.AddListener(() => gui.ClickOnUnitButton(self));
				gui.unitButtons.Add(button);
			}
			gui.summonableColors = new ColorBlock { normalColor = new Color(1f, 1f, 1f, 1f), disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f) };
			gui.unsummonableColors = new ColorBlock { normalColor = new Color(0.5f, 0.5f, 0.5f, 1f), disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f) };
			gui.pressedScale = new Vector3(0.9f, 0.9f, 1f);

			MiniMap(c);

			gui.centerText = Build.Text("CenterText", c, "");
			gui.centerText.gameObject.SetActive(false);
			Image win = Build.Image("Win", c, "win", 0f, 200f, 800f, 200f);
			gui.win = Build.Inactive(win.gameObject);
			gui.medals = new List<Image>();
			for (int i = 0; i < 3; i++)
			{
				Image medal = Build.Image("Medal" + (i + 1), win.transform, "medal_silver", -150f + i * 150f, -150f);
				medal.gameObject.SetActive(false);
				gui.medals.Add(medal);
			}
			gui.lose = Build.Inactive(Build.Image("Lose", c, "lose", 0f, 200f, 800f, 200f).gameObject);
			gui.fullBlockPanel = Build.Cover("FullBlockPanel", c, 0f).gameObject;

			GameObject sub = Build.Ui("SubCanvas", c, 0f, 0f, 1920f, 1080f);
			gui.subCanvas = sub.AddComponent<Canvas>();
			s.subCanvas = sub.transform;
		}

		static Slider HpSlider(string name, Transform parent, float x)
		{
			GameObject frame = Build.Ui(name, parent, x, 480f, 800f, 60f);
			Slider slider = Build.Ui("Slider", frame.transform, 0f, 0f, 800f, 40f).AddComponent<Slider>();
			slider.value = 1f;
			return slider;
		}

		/// <summary>The dimming block over a HUD button while it is not ready.</summary>
		static Image Block(Transform button)
		{
			Image block = Build.Image("Block", button, null, 0f, 0f, 160f, 80f);
			block.color = new Color(0f, 0f, 0f, 0.5f);
			return block;
		}

		/// <summary>MiniMapController: its markers (UI prefabs) and the camera window.</summary>
		static void MiniMap(Transform canvas)
		{
			Image map = Build.Image("MiniMap", canvas, "minimap", 0f, 380f, 750f, 150f);
			MiniMapController mini = map.gameObject.AddComponent<MiniMapController>();
			mini.mapScale = 15f;
			mini.miniPlayer = Marker("MiniPlayer", new Color(0.2f, 0.4f, 1f, 1f));
			mini.miniEnemy = Marker("MiniEnemy", new Color(1f, 0.2f, 0.2f, 1f));
			mini.miniBoss = Marker("MiniBoss", new Color(0.6f, 0f, 0.6f, 1f));
			mini.miniSpot = Marker("MiniSpot", new Color(1f, 1f, 1f, 1f));
			mini.cameraWindow = Build.Image("CameraWindow", map.transform, "minimap_window", 0f, 0f, 300f, 150f).rectTransform;
		}

		static GameObject Marker(string name, Color color)
		{
			return UnityEngine.Engine.Prefab(() =>
			{
				Image image = Build.Image(name, null, "minimap_dot", 0f, 0f, 10f, 10f);
				image.color = color;
				return image.gameObject;
			});
		}

		/// <summary>MenuController and its menus on the sub-canvas: pause and confirm (filled by the
		/// pause controls), the clear, failed and all-clear menus with their buttons; HelpController
		/// with its panel (one topic of one page so far).</summary>
		static void Menus(Stage s)
		{
			MenuController menu = s.menu = Build.Go("MenuController").AddComponent<MenuController>();
			Transform sub = s.subCanvas;

			menu.pauseMenu = Panel("PauseMenu", sub, "ポーズ");
			// No dimmer: the pause button beside the menu stays pressable, and resumes.
			menu.pauseMenu.GetComponent<Image>().enabled = false;
			menu.confirmMenu = Panel("ConfirmMenu", sub, null);
			menu.confirmText = Build.Text("Text", menu.confirmMenu.transform, "");

			menu.stageClearMenu = Panel("StageClearMenu", sub, "ステージクリア！");
			Transform panel = menu.stageClearMenu.transform.Find("Panel");
			Build.Button("NextButton", panel, menu.ToNextStage, "次のステージへ", 200f, -150f);
			Build.Button("StageButton", panel, menu.ToStageSelect, "ステージ選択", -200f, -150f);
			// The party button: NewText marks it when a unit is unlocked.
			Build.Button("PartyButton", panel, menu.ToParty, "編成", 0f, -150f);
			menu.NewText = Build.Inactive(Build.Text("NewText", panel, "NEW", 300f, -100f).gameObject);

			menu.stageFailedMenu = Panel("StageFailedMenu", sub, "敗北…");
			panel = menu.stageFailedMenu.transform.Find("Panel");
			Build.Button("RetryButton", panel, menu.Retry, "やりなおす", -250f, -150f);
			Build.Button("StageButton", panel, menu.ToStageSelect, "ステージ選択", 0f, -150f);
			Build.Button("TitleButton", panel, menu.ToTitle, "タイトル", 250f, -150f);

			menu.stageAllClearMenu = Panel("StageAllClearMenu", sub, "全ステージクリア！");
			panel = menu.stageAllClearMenu.transform.Find("Panel");
			Build.Button("StageButton", panel, menu.ToStageSelect, "ステージ選択", -200f, -150f);
			Build.Button("TitleButton", panel, menu.ToTitle, "タイトル", 200f, -150f);

			HelpController help = s.help = menu.helpController = Build.Go("HelpController").AddComponent<HelpController>();
			help.helpPanel = Build.Inactive(Build.Image("HelpPanel", sub, "help_frame", 0f, 0f, 1400f, 900f).gameObject);
			GameObject content = Build.Inactive(Build.Ui("Content1", help.helpPanel.transform, 0f, 0f, 1200f, 700f));
			help.contentPanel = new[] { content };
			help.Help1_N = new[] { Build.Inactive(Build.Image("Page1", content.transform, "help1_1", 0f, 0f, 1200f, 700f).gameObject) };
		}

		/// <summary>An inactive menu: a full-screen dimmer holding a Panel with its title text.</summary>
		static GameObject Panel(string name, Transform parent, string title)
		{
			Image dim = Build.Cover(name, parent, 0.5f);
			Image panel = Build.Image("Panel", dim.transform, "menu_frame", 0f, 0f, 900f, 600f);
			if (title != null) Build.Text("Title", panel.transform, title, 0f, 200f);
			return Build.Inactive(dim.gameObject);
		}

		/// <summary>UnitUnlocker over the result menus: the castle level-up and unit info popups, and the
		/// Next button that shows the following one.</summary>
		static void Unlocker(Stage s)
		{
			GameObject go = Build.Ui("UnitUnlocker", s.subCanvas, 0f, 0f, 1920f, 1080f);
			UnitUnlocker unlocker = go.AddComponent<UnitUnlocker>();
			Image levelUp = Build.Image("LevelUpPanel", go.transform, "popup_frame", 0f, 100f, 700f, 300f);
			unlocker.levelUpText = Build.Text("Text", levelUp.transform, "");
			unlocker.levelUpPanel = Build.Inactive(levelUp.gameObject);
			Image info = Build.Image("InfoPanel", go.transform, "popup_frame", 0f, 100f, 700f, 300f);
			unlocker.unitIcon = Build.Image("Icon", info.transform, null, -250f, 0f, 120f, 120f);
			unlocker.infoText = Build.Text("Text", info.transform, "", 80f, 0f);
			unlocker.infoPanel = Build.Inactive(info.gameObject);
			unlocker.nextButton = Build.Inactive(Build.Button("NextButton", go.transform, unlocker.OnClick, "次へ", 0f, -150f).gameObject);
		}
	}
}
