// The StageSelect0 scene: the stage-select map (StageSelectMapManager) with its 15 stages, the
// character, the doors, the confirm and not-release popups, the first-visit tutorial, the player
// info and the party button.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class StageSelect0
	{
		/// <summary>Stage positions on the map (map-local), from the upper left along the road.</summary>
		static readonly Vector2[] StagePos =
		{
			new Vector2(-1000, 380), new Vector2(-760, 470), new Vector2(-500, 400), new Vector2(-250, 480), new Vector2(0, 380),
			new Vector2(250, 250), new Vector2(520, 320), new Vector2(800, 200), new Vector2(950, -20), new Vector2(720, -150),
			new Vector2(420, -100), new Vector2(120, -200), new Vector2(-180, -120), new Vector2(-480, -250), new Vector2(-800, -420),
		};

		public static void Register() { UnityEngine.Engine.RegisterScene("StageSelect0", Build); }

		static void Build()
		{
			Common.MainCamera();
			Common.Events();
			GameObject canvas = Host.Build.Canvas();
			Transform c = canvas.transform;

			GameObject managerGo = Host.Build.Go("StageSelectMapManager");
			Common.Touch(managerGo);
			StageSelectMapManager m = managerGo.AddComponent<StageSelectMapManager>();
			SceanSwitch ss = Host.Build.Go("SceanManager").AddComponent<SceanSwitch>();
			m.ss = ss;

			// The map, scaled 1.5 (the range CalcMapRange allows assumes that scale).
			Image map = Host.Build.Image("Map", c, "stageselect_map", 0, 0, 2400, 1350);
			map.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			m.map = map.gameObject;
			m.mapSize = new Vector2(2400, 1350);
			m.path = new GameObject[StagePos.Length - 1];
			for (int i = 0; i < m.path.Length; i++)
			{
				Vector2 mid = (StagePos[i] + StagePos[i + 1]) / 2f;
				m.path[i] = Host.Build.Image("Path" + (i + 1), map.transform, "stageselect_path", mid.x, mid.y, 200, 40).gameObject;
			}
			m.stageIcon = new Sprite[]
			{
				Assets.Sprite("stage_icon_next"), Assets.Sprite("stage_icon_lock"), Assets.Sprite("stage_icon_clear"),
				Assets.Sprite("stage_icon_boss_next"), Assets.Sprite("stage_icon_boss_lock"), Assets.Sprite("stage_icon_boss_clear"),
			};
			m.stage = new GameObject[StagePos.Length];
			for (int i = 0; i < m.stage.Length; i++) m.stage[i] = Stage(map.transform, i + 1, StagePos[i]);
			// The character stands on the icon's upper edge, so the stage's button stays pressable below it.
			m.chara = Host.Build.Image("Chara", map.transform, "stageselect_chara", 0, 0, 80, 100).gameObject;
			((RectTransform)m.chara.transform).pivot = new Vector2(0.5f, -0.6f);

			// Player info: PlayerInfoManager finds Castle/Value, Exp/Value and HP/Value.
			Image info = Host.Build.Image("PlayerInfo", c, "playerinfo_panel", -700, 440, 480, 180);
			info.gameObject.AddComponent<PlayerInfoManager>();
			string[,] rows = { { "Castle", "城レベル" }, { "Exp", "経験値" }, { "HP", "城HP" } };
			for (int i = 0; i < 3; i++)
			{
				Text label = Host.Build.Text(rows[i, 0], info.transform, rows[i, 1], -100, 50 - 50 * i);
				Host.Build.Text("Value", label.transform, "", 220, 0);
			}

			m.partyButton = Host.Build.Button("PartyButton", c, m.PartyButtonManager, "編成", 800, -430);

			// The first-visit tutorial: navigator, text window with its next button, and the hand over stage 1.
			GameObject tutorial = Host.Build.Inactive(Host.Build.Ui("TutorialPanel", c, 0, 0, 1920, 1080));
			m.tutorialPanel = tutorial;
			m.navi = Host.Build.Image("Navi", tutorial.transform, "navi", -1300, -300, 300, 400).gameObject.AddComponent<iTweenMoveController>();
			m.navi.moveTo = new Vector3(-700, -300, 0);
			Image window = Host.Build.Image("TextWindow", tutorial.transform, "text_window", 100, -380, 1200, 240);
			Host.Build.Text("Text", window.transform, "ここではステージを選んで出陣できますぞ。", 0, 20);
			m.stageImage = Host.Build.Inactive(Host.Build.Image("StageImage", window.transform, "stage_icon_next", -330, 40, 80, 80).gameObject);
			m.nextButton = Host.Build.Button("NextButton", window.transform, m.ChangeTutorialText, "次へ", 450, -70).gameObject;
			m.hand1 = Host.Build.Inactive(Host.Build.Image("Hand1", tutorial.transform, "hand", -640, 180, 100, 100).gameObject);
			m.hand1.AddComponent<HandController>();

			// The stage confirm panel: title, exp, missions and prizes, start and back.
			GameObject confirm = m.stageConfirmPanel = Popup("StageConfirmPanel", c, "Window", 900, 640, out m.stageConfirmPanelPop, out Transform w);
			m.titleText = Host.Build.Text("Title", w, "", 0, 250);
			m.expText = Host.Build.Text("Exp", w, "", 0, 170);
			m.mission1Text = Host.Build.Text("Mission1", w, "", -150, 80);
			m.mission2Text = Host.Build.Text("Mission2", w, "", -150, -20);
			m.mission3Text = Host.Build.Text("Mission3", w, "", -150, -120);
			m.prize1 = Host.Build.Image("Prize1", w, "prize_gray", 250, 80, 80, 80);
			m.prize2 = Host.Build.Image("Prize2", w, "prize_gray", 250, -20, 80, 80);
			m.prize3 = Host.Build.Image("Prize3", w, "prize_gray", 250, -120, 80, 80);
			m.goldPrize = Assets.Sprite("prize_gold");
			m.grayPrize = Assets.Sprite("prize_gray");
			Button start = Host.Build.Button("StartButton", w, ss.Here2Battle, "出陣", 200, -240);
			m.undo = Host.Build.Button("CloseButton", w, m.DestroyStageConfirmPanel, "戻る", -200, -240);
			// The tutorial's second hand slides from HandBase to the start button.
			GameObject handBase = Host.Build.Ui("HandBase", confirm.transform, 40, -240, 10, 10);
			m.hand2 = Host.Build.Inactive(Host.Build.Image("Hand2", confirm.transform, "hand", 40, -240, 100, 100).gameObject);
			HandMove move = m.hand2.AddComponent<HandMove>();
			move.baseObj = handBase;
			move.destinateObj = start.gameObject;

			m.notReleasePanel = NotReleasePanel(c, m.DestroyNotReleasePanel, out m.notReleasePanelPop);
			m.doors = Doors(c);
			m.doorsMoveTime = 1f;
			m.doorsPosX = 1440f;

			BackKeyManagerStageSelect back = Host.Build.Go("BackKeyManager").AddComponent<BackKeyManagerStageSelect>();
			back.ss = ss;
			back.manager = m;
			Common.Fade();
			Common.Sound();
		}

		/// <summary>A stage: its icon, NEW (hidden), StageText, and a Button whose hidden Text names the stage
		/// and whose EventTrigger has the PointerDown entry the map manager adds the locked sound to.</summary>
		static GameObject Stage(Transform map, int n, Vector2 pos)
		{
			GameObject stage = Host.Build.Image("Stage" + n, map, "stage_icon_lock", pos.x, pos.y, 120, 120).gameObject;
			Host.Build.Inactive(Host.Build.Text("NEW", stage.transform, "NEW", 0, 75).gameObject);
			Host.Build.Text("StageText", stage.transform, "ステージ" + n, 0, -75);
			Button button = Host.Build.Button("Button", stage.transform, null, "Stage" + n);
			((RectTransform)button.transform).sizeDelta = new Vector2(120, 120);
			button.image.color = new Color(1, 1, 1, 0);
			button.transform.Find("Text").GetComponent<Text>().enabled = false;
			button.gameObject.AddComponent<EventTrigger>().triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
			return stage;
		}

		/// <summary>A closed popup: a full-screen dimmed panel whose POPUPController tweens the panel itself in (so its
		/// CompleteHandler is reached); yPos 0 keeps it centred, as this canvas has its centre at world 0 in pixels.
		/// It holds its window (a popup_window image of the given name and size).</summary>
		internal static GameObject Popup(string name, Transform parent, string windowName, float w, float h, out POPUPController pop, out Transform window)
		{
			Image panel = Host.Build.Cover(name, parent, 0.5f);
			pop = panel.gameObject.AddComponent<POPUPController>();
			pop.obj = panel.gameObject;
			pop.yPos = 0f;
			window = Host.Build.Image(windowName, panel.transform, "popup_window", 0, 0, w, h).transform;
			return Host.Build.Inactive(panel.gameObject);
		}

		/// <summary>The popup saying the party opens with stage 1 cleared, with its close button.</summary>
		internal static GameObject NotReleasePanel(Transform parent, UnityAction close, out POPUPController pop)
		{
			GameObject panel = Popup("NotReleasePanel", parent, "Window", 800, 400, out pop, out Transform window);
			Host.Build.Text("Text", window, "ステージ1をクリアすると\n編成できるようになります", 0, 60);
			Host.Build.Button("CloseButton", window, close, "閉じる", 0, -120);
			return panel;
		}

		/// <summary>The doors (husuma) covering the screen; they slide open only when coming from the title.</summary>
		internal static GameObject[] Doors(Transform parent)
		{
			return new GameObject[]
			{
				Host.Build.Image("DoorLeft", parent, "husuma_left", -480, 0, 960, 1080).gameObject,
				Host.Build.Image("DoorRight", parent, "husuma_right", 480, 0, 960, 1080).gameObject,
			};
		}
	}
}
