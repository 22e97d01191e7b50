// The Party0 scene: five slots, nine unit panels dragged into them, a status panel per unit, the
// confirm and cancel popups, the back button, and the first-time tutorial. The slots and unit panels
// sit in a container whose origin is the screen's bottom-left corner, so their anchoredPosition is in
// screen pixels, as PartyManager.PickUnitIcon places a dragged panel.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Party
	{
		// Per unit (Helper.unitName order): cost, HP, attack power, move speed, attack speed, range, attacker.
		static readonly int[] cost = { 50, 100, 150, 150, 200, 250, 400, 300, 500 };
		static readonly int[] hp = { 200, 300, 250, 800, 200, 300, 1000, 600, 2000 };
		static readonly int[] attack = { 30, 40, 60, 10, 50, 80, 120, 90, 200 };
		static readonly string[] moveSpeed = { "B", "C", "S", "C", "B", "S", "-", "S", "C" };
		static readonly string[] attackSpeed = { "B", "B", "A", "C", "B", "S", "C", "A", "C" };
		static readonly string[] range = { "C", "B", "B", "C", "A", "C", "S", "B", "B" };
		static readonly bool[] attacker = { true, true, true, false, true, true, true, true, true };

		public static void Register()
		{
			Resources.Register("Attack", Assets.Sprite("Attack"));
			Resources.Register("Deffence", Assets.Sprite("Deffence"));
			UnityEngine.Engine.RegisterScene("Party0", Build);
		}

		static void Build()
		{
			Common.MainCamera();
			Common.Events();
			// PartyMemberChecker starts before PartyManager, so a missing party is filled before it is read.
			Host.Build.Go("PartyMemberChecker").AddComponent<PartyMemberChecker>();
			GameObject canvas = Host.Build.Canvas();
			Transform c = canvas.transform;
			// The gestures update before PartyManager, which reads them in the same frame.
			MyTouch touch = Common.Touch(Host.Build.Image("BackGround", c, "party_bg", 960, 540, 1920, 1080).gameObject);
			PartyManager m = Host.Build.Go("PartyManager").AddComponent<PartyManager>();
			m.myTouch = touch;
			m.tf = Host.Build.Go("TextFlussher").AddComponent<TextFlussher>();
			m.ss = Host.Build.Go("SceanManager").AddComponent<SceanSwitch>();
			m.startMemImageSize = new Vector3(1.2f, 1.2f, 1f);

			Transform slots = Host.Build.Ui("Slots", c, 0, 0, 1920, 1080).transform;
			m.startingMemPanelYobi = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				m.startingMemPanelYobi[i] = Host.Build.Image("Slot" + (i + 1), slots, "party_slot", 560 + 200 * i, 820, 180, 180).gameObject;
			}
			Transform units = Host.Build.Ui("Units", c, 0, 0, 1920, 1080).transform;
			int n = Helper.unitName.Length;
			m.candidateMemPanel = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				string unit = Helper.unitName[i];
				Image panel = Host.Build.Image(unit, units, "party_" + unit, 160 + 200 * i, 420, 160, 160);
				panel.gameObject.tag = "Unit";
				// Locked until PartyManager reads the release flags.
				panel.gameObject.AddComponent<Button>().interactable = false;
				m.candidateMemPanel[i] = panel.gameObject;
			}

			// The back button (PartyManager's undoButton, off during the tutorial) and the confirm button.
			m.undoButton = Host.Build.Button("BackButton", c, m.ss.Here2StageSelectFromParty, "戻る", 120, 1000);
			m.certifyButton = Host.Build.Button("ConfirmButton", c, m.ShowPartyPanel, "確定", 1780, 1000);

			Transform status = Host.Build.Ui("StatusPanels", c, 960, 540, 0, 0).transform;
			m.unitStatusPanel = new GameObject[n];
			m.unitStatusPanelPop = new POPUPPartyController[n];
			for (int i = 0; i < n; i++) StatusPanel(m, status, i);

			Tutorial(m, c);
			m.partyConfirmPanel = Popup(c, "PartyConfirmPanel", "この編成で確定しますか？", out m.partyConfirmPanelPop, out Transform window);
			Host.Build.Button("YesButton", window, m.PartyCertificationYes, "はい", -200, -150);
			Host.Build.Button("NoButton", window, m.DestroyPartyConfirmPanel, "いいえ", 200, -150);
			m.hand3 = Hand<HandController>("Hand3", window, -150, -220).gameObject;
			m.partyCancelPanel = Popup(c, "PartyCancelPanel", "部隊に一人以上入れてくだされ", out m.partyCancelPanelPop, out window);
			Host.Build.Button("CloseButton", window, m.DestroyPartyCancelPanel, "閉じる", 0, -150);

			Common.Fade();
			Common.Sound();
		}

		/// <summary>An inactive StatusPanel&lt;unit&gt;: its texts, attack/defence mark, the panel holding the model, and a close button.</summary>
		static void StatusPanel(PartyManager m, Transform parent, int i)
		{
			string unit = Helper.unitName[i];
			Image panel = Host.Build.Image("StatusPanel" + unit, parent, "status_frame", 0, -90, 1200, 800);
			StatusPanelManager s = panel.gameObject.AddComponent<StatusPanelManager>();
			m.unitStatusPanelPop[i] = panel.gameObject.AddComponent<POPUPPartyController>();
			s.me = panel.gameObject;
			s.mainPanel = Host.Build.Image("MainPanel", panel.transform, "status_model_frame", -300, 50, 400, 500).gameObject;
			s.chara = UnityEngine.Engine.Prefab(() =>
			{
				GameObject go = Host.Build.Go(unit + "Model");
				go.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(unit + "_model");
				return go;
			});
			s.name = Helper.unitDisplayName[i];
			s.cost = cost[i];
			s.HP = hp[i];
			s.attackPower = attack[i];
			s.moveSpeed = moveSpeed[i];
			s.attackSpeed = attackSpeed[i];
			s.attackRanege = range[i];
			s.isAttack = attacker[i];
			s.isAttackImage = Host.Build.Go("AttackType", panel.transform, 100, 300).AddComponent<SpriteRenderer>();
			s.nameText = Host.Build.Text("NameText", panel.transform, "", 250, 300);
			s.costText = Host.Build.Text("CostText", panel.transform, "", 250, 200);
			s.HPText = Host.Build.Text("HPText", panel.transform, "", 250, 100);
			s.attackPowerText = Host.Build.Text("AttackPowerText", panel.transform, "", 250, 0);
			s.moveSpeedText = Host.Build.Text("MoveSpeedText", panel.transform, "", 250, -100);
			s.attackSpeedText = Host.Build.Text("AttackSpeedText", panel.transform, "", 250, -200);
			s.attackRanegeText = Host.Build.Text("AttackRangeText", panel.transform, "", 250, -300);
			int index = i;
			Host.Build.Button("CloseButton", panel.transform, () => m.DestroyUnitStatusPanel(index), "閉じる", 500, 350);
			m.unitStatusPanel[i] = Host.Build.Inactive(panel.gameObject);
		}

		/// <summary>The inactive tutorial: black panel, text window, navigators, next button and arrow, the hands, and its own confirm button.</summary>
		static void Tutorial(PartyManager m, Transform c)
		{
			Transform t = Host.Build.Ui("Tutorial", c, 0, 0, 1920, 1080).transform;
			m.tutorialObj = Host.Build.Inactive(t.gameObject);
			m.blackPanel = Host.Build.Cover("BlackPanel", t, 0.6f, 960, 540).gameObject;
			m.navi = new iTweenMoveController[2];
			m.navi[0] = Navigator(t, "Navigator1", -300, 250, 150);
			m.navi[1] = Navigator(t, "Navigator2", 2220, 600, 1700);
			Image window = Host.Build.Image("TextWindow", t, "text_window", 960, 150, 1400, 240);
			Host.Build.Text("Text", window.transform, "ここでは合戦に連れて行く\n部隊を編成するでござる", 0, 0);
			m.nextButton = Host.Build.Button("NextButton", t, m.ChangeTutorialText, "次へ", 1560, 150).gameObject;
			m.tutorialArrow = Host.Build.Image("Arrow", t, "tutorial_arrow", 1560, 260, 80, 80).gameObject;
			m.tutorialHands = new GameObject[3];
			// Hand0 points at Yari, Hand1 slides from Yari to the second slot, Hand2 points at the tutorial's confirm button.
			m.tutorialHands[0] = Hand<HandController>("Hand0", t, 0, 0).gameObject;
			HandMove move = Hand<HandMove>("Hand1", t, 0, 0);
			m.tutorialHands[1] = move.gameObject;
			move.baseObj = m.candidateMemPanel[1];
			move.destinateObj = m.startingMemPanelYobi[1];
			m.certifyButtonTuto = Host.Build.Button("ConfirmButtonTuto", t, m.ShowPartyPanel, "確定", 1780, 1000);
			m.certifyButtonTuto.gameObject.SetActive(false);
			m.tutorialHands[2] = Hand<HandController>("Hand2", t, 1700, 900).gameObject;
		}

		static iTweenMoveController Navigator(Transform parent, string name, float x, float y, float toX)
		{
			iTweenMoveController navi = Host.Build.Image(name, parent, "navigator", x, y, 300, 400).gameObject.AddComponent<iTweenMoveController>();
			navi.moveTo = new Vector3(toX, y, 0);
			return navi;
		}

		/// <summary>An inactive hand image with its mover T (HandController shakes it, HandMove slides it). It hangs below
		/// its fingertip, so a press on what it points at still reaches that.</summary>
		static T Hand<T>(string name, Transform parent, float x, float y) where T : Component
		{
			Image hand = Host.Build.Image(name, parent, "tutorial_hand", x, y, 100, 100);
			hand.rectTransform.pivot = new Vector2(0.5f, 1.2f);
			return Host.Build.Inactive(hand.gameObject).AddComponent<T>();
		}

		/// <summary>An inactive dimmed panel whose window slides in (POPUPController), with a Text; the window comes out.</summary>
		static GameObject Popup(Transform c, string name, string text, out POPUPController pop, out Transform window)
		{
			Image dim = Host.Build.Cover(name, c, 0.6f, 960, 540);
			Image main = Host.Build.Image("Window", dim.transform, "popup_frame", 0, 0, 1000, 600);
			pop = dim.gameObject.AddComponent<POPUPController>();
			pop.obj = main.gameObject;
			// The panel's centre, where POPUPController puts it (world y) each time it opens.
			pop.yPos = 540f;
			Host.Build.Text("Text", main.transform, text, 0, 100);
			window = main.transform;
			return Host.Build.Inactive(dim.gameObject);
		}
	}
}
