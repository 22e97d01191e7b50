// The battle's controls, added to every `Stage N` scene: the pause menu's buttons (retry, stage select,
// title, help, record, stop, share) and its popup, the failed menu's party button, the confirm menu's
// yes/no, the help panel's six topics with their pages and arrows, the press triggers of the HUD and
// menu buttons, the touch effects, KamcordController and the summon range line.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class BattleControls
	{
		/// <summary>Pages of each help topic.</summary>
		static readonly int[] HelpPages = { 3, 2, 2, 3, 2, 1 };

		static GameObject touchEffect, touchEffectAlter;

		public static void Register()
		{
			touchEffect = TouchEffect("TouchEffect", "touch_effect");
			touchEffectAlter = TouchEffect("TouchEffectAlter", "touch_effect_button");
			Battle.Additions.Add(Add);
		}

		static void Add(Battle.Stage s)
		{
			Hud(s);
			PauseMenu(s);
			ConfirmMenu(s);
			foreach (GameObject result in new[] { s.menu.stageClearMenu, s.menu.stageFailedMenu, s.menu.stageAllClearMenu })
			{
				foreach (Transform button in result.transform.Find("Panel")) if (button.GetComponent<Button>() != null) MenuTrigger(s.menu, button.gameObject);
			}
			Help(s);

			TouchEffectSpawner spawner = Build.Go("TouchEffectSpawner").AddComponent<TouchEffectSpawner>();
			spawner.touchEffect = touchEffect;
			spawner.touchEffectAlter = touchEffectAlter;
			Build.Go("KamcordController").AddComponent<KamcordController>();

			// The line at the front of the summon range, across the lanes, drawn under the units.
			GameObject line = Build.Go("Line", GameObject.Find("SummonRange").transform);
			line.AddComponent<LineRenderer>();
			line.AddComponent<SetSotingLayer>();
		}

		/// <summary>The HUD buttons shrink while pressed (GUIController); the pause button's wider range
		/// shrinks the pause button.</summary>
		static void Hud(Battle.Stage s)
		{
			GUIController gui = s.gui;
			GameObject pause = gui.pauseButton.gameObject;
			Trigger(pause, () => gui.PointerDown(pause), () => gui.PointerUp(pause));
			Trigger(gui.PauseButtonRange.gameObject, () => gui.PointerDown(pause), () => gui.PointerUp(pause));
			foreach (Button button in new[] { gui.levelUpButton, gui.skillButton }.Concat(gui.unitButtons))
			{
				GameObject go = button.gameObject;
				Trigger(go, () => gui.PointerDown(go), () => gui.PointerUp(go));
			}
		}

		/// <summary>The pause menu's panel pops in (the popup HelpController waits for) and holds the buttons.</summary>
		static void PauseMenu(Battle.Stage s)
		{
			MenuController menu = s.menu;
			Transform panel = menu.pauseMenu.transform.Find("Panel");
			s.help.menuPanelPop = panel.gameObject.AddComponent<POPUPScaleController>();
			MenuButton(menu, panel, "RetryButton", menu.Retry, "やりなおす", -250f, 80f);
			MenuButton(menu, panel, "StageButton", menu.ToStageSelect, "ステージ選択", 0f, 80f);
			MenuButton(menu, panel, "TitleButton", menu.ToTitle, "タイトル", 250f, 80f);
			MenuButton(menu, panel, "HelpButton", menu.Help, "ヘルプ", 0f, -50f);
			MenuButton(menu, panel, "RecordButton", menu.RecordVideo, "録画", -250f, -200f);
			MenuButton(menu, panel, "StopButton", () => menu.StopRecord(false), "停止", 0f, -200f);
			MenuButton(menu, panel, "ShareButton", menu.ShareVideo, "共有", 250f, -200f);
		}

		static void ConfirmMenu(Battle.Stage s)
		{
			MenuController menu = s.menu;
			Transform panel = menu.confirmMenu.transform.Find("Panel");
			MenuButton(menu, panel, "YesButton", menu.Yes, "はい", -150f, -150f);
			MenuButton(menu, panel, "NoButton", menu.No, "いいえ", 150f, -150f);
		}

		static void MenuButton(MenuController menu, Transform parent, string name, UnityAction action, string label, float x, float y)
		{
			MenuTrigger(menu, Build.Button(name, parent, action, label, x, y).gameObject);
		}

		static void MenuTrigger(MenuController menu, GameObject button)
		{
			Trigger(button, () => menu.PointerDown(button), () => menu.PointerUp(button));
		}

		/// <summary>The help panel: the topic buttons and the close button above six content panels; each
		/// page holds its own arrows (none left of the first page, none right of the last). The buttons
		/// grow while pressed (ButtonScaler); a page slides a panel's width.</summary>
		static void Help(Battle.Stage s)
		{
			HelpController help = s.help;
			Transform panel = help.helpPanel.transform;
			ButtonScaler scaler = panel.gameObject.AddComponent<ButtonScaler>();
			help.slidePos = 1400f;
			for (int t = 1; t <= 6; t++)
			{
				int topic = t;
				Scaled(scaler, Build.Button("Topic" + t, panel, () => help.ShowHelpContent(topic), "ヘルプ" + t, -500f + (t - 1) * 200f, 390f));
			}
			Scaled(scaler, Build.Button("CloseButton", panel, help.DestroyHelpMenu, "閉じる", 640f, 390f));

			help.contentPanel = new GameObject[6];
			for (int t = 1; t <= 6; t++)
			{
				GameObject content = t == 1 ? help.Help1_N[0].transform.parent.gameObject
					: Build.Inactive(Build.Ui("Content" + t, panel, 0f, 0f, 1200f, 700f));
				help.contentPanel[t - 1] = content;
				GameObject[] pages = new GameObject[HelpPages[t - 1]];
				for (int p = 1; p <= pages.Length; p++)
				{
					GameObject page = t == 1 && p == 1 ? help.Help1_N[0]
						: Build.Inactive(Build.Image("Page" + p, content.transform, "help" + t + "_" + p, 0f, 0f, 1200f, 700f).gameObject);
					if (p > 1) Scaled(scaler, Build.Button("LeftArrow", page.transform, help.PushLeftArrrow, null, -560f, 0f)).image.sprite = Assets.Sprite("arrow_left");
					if (p < pages.Length) Scaled(scaler, Build.Button("RightArrow", page.transform, help.PushRightArrrow, null, 560f, 0f)).image.sprite = Assets.Sprite("arrow_right");
					pages[p - 1] = page;
				}
				switch (t)
				{
					case 1: help.Help1_N = pages; break;
					case 2: help.Help2_N = pages; break;
					case 3: help.Help3_N = pages; break;
					case 4: help.Help4_N = pages; break;
					case 5: help.Help5_N = pages; break;
					default: help.Help6_N = pages; break;
				}
			}
		}

		static Button Scaled(ButtonScaler scaler, Button button)
		{
			Transform t = button.transform;
			Trigger(button.gameObject, () => scaler.PointerDown(t), () => scaler.PointerUp(t));
			return button;
		}

		/// <summary>An EventTrigger with a PointerDown and a PointerUp entry.</summary>
		static void Trigger(GameObject go, UnityAction down, UnityAction up)
		{
			EventTrigger trigger = go.AddComponent<EventTrigger>();
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
			entry.callback.AddListener(data => down());
			trigger.triggers.Add(entry);
			entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
			entry.callback.AddListener(data => up());
			trigger.triggers.Add(entry);
		}

		/// <summary>A touch effect: it follows its pointer, then its FadeController (off until the
		/// pointer lifts) fades the sprite and removes it.</summary>
		static GameObject TouchEffect(string name, string sprite)
		{
			return UnityEngine.Engine.Prefab(() =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<TouchEffectController>();
				go.AddComponent<FadeController>().enabled = false;
				Build.Go("Sprite", go.transform).AddComponent<SpriteRenderer>().sprite = Assets.Sprite(sprite);
				return go;
			});
		}
	}
}
