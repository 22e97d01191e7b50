// The StageSelect1 scene: StageSelectManager's grid of stage buttons (made from a prefab under
// LinePanel), the doors, the confirm panels (a stage, and the tutorial stage with
// StageSelect1ConfirmManager), the tutorial panels, the unit release notice, the not-release panel
// and the party button.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class StageSelect1
	{
		public static void Register() { UnityEngine.Engine.RegisterScene("StageSelect1", Build); }

		static void Build()
		{
			Common.MainCamera();
			Common.Events();
			GameObject canvas = Host.Build.Canvas();
			Transform c = canvas.transform;
			SceanSwitch ss = Host.Build.Go("SceanManager").AddComponent<SceanSwitch>();
			StageSelectManager m = Host.Build.Go("StageSelectManager").AddComponent<StageSelectManager>();
			m.ss = ss;
			m.stageNum = 15;
			m.numPerLine = 5;
			m.initialPos = new Vector2(-260, 260);
			m.img = Assets.Sprite("stage_button_boss");
			m.stagePrefab = UnityEngine.Engine.Prefab(() =>
			{
				Button b = Host.Build.Button("StageButton", null, null, "Stage");
				b.image.sprite = Assets.Sprite("stage_button");
				b.gameObject.AddComponent<TextFlussher>();
				return b.gameObject;
			});
			Host.Build.Ui("LinePanel", c, 0, 0, 800, 600);

			Host.Build.Button("TutorialButton", c, () => m.ShowStageConfirmPanel("チュートリアル"), "チュートリアル", -600, 400);
			Host.Build.Button("HelpButton", c, m.ShowTutorialPanel1, "遊び方", 600, 400);
			Host.Build.Button("PartyButton", c, m.PartyButtonManager, "編成", 800, -430);

			Confirm(c, "StageConfirmPanel", "", ss.Here2Battle, m.DestroyStageConfirmPanel, out m.stageConfirmPanel, out m.stageConfirmPanelPop);
			Button no = Confirm(c, "Stage1ConfirmPanel", "チュートリアルステージで\n戦い方を覚えますか？", ss.Here2Battle, m.DestroyStage1ConfirmPanel,
				out m.stage1ConfirmPanel, out m.stage1ConfirmPanelPop);
			m.stage1ConfirmPanel.AddComponent<StageSelect1ConfirmManager>().unableObj = new GameObject[] { no.gameObject };

			// The how-to panels: the first one's next shows the second, whose close hides it.
			m.tutorialPanel1 = Host.Build.Inactive(Host.Build.Image("TutorialPanel1", c, "tutorial_1", 0, 0, 1200, 700).gameObject);
			m.tutorialPanel2 = Host.Build.Inactive(Host.Build.Image("TutorialPanel2", c, "tutorial_2", 0, 0, 1200, 700).gameObject);
			Host.Build.Text("Text", m.tutorialPanel1.transform, "ステージを選んで出陣しよう", 0, 250);
			Host.Build.Button("NextButton", m.tutorialPanel1.transform, () => { m.tutorialPanel1.SetActive(false); m.tutorialPanel2.SetActive(true); }, "次へ", 450, -280);
			Host.Build.Text("Text", m.tutorialPanel2.transform, "クリアすると次のステージに進めます", 0, 250);
			Host.Build.Button("CloseButton", m.tutorialPanel2.transform, () => m.tutorialPanel2.SetActive(false), "閉じる", 450, -280);

			// The unit release notice: UnitReleaseController announces the next unit as it wakes.
			GameObject release = Host.Build.Image("UnitReleasePanel", c, "popup_window", 0, -330, 600, 200).gameObject;
			UnitReleaseController notice = Host.Build.Text("Text", release.transform, "", 0, 30).gameObject.AddComponent<UnitReleaseController>();
			notice.obj = release;
			notice.ss = m;
			Host.Build.Button("OKButton", release.transform, notice.DestroyMe, "OK", 0, -60);

			m.notReleasePanel = StageSelect0.NotReleasePanel(c, m.DestroyNotReleasePanel, out m.notReleasePanelPop);
			m.doors = StageSelect0.Doors(c);
			m.doorsMoveTime = 1f;
			m.doorsPosX = 1440f;
			Common.Fade();
			Common.Sound();
		}

		/// <summary>A closed yes/no popup (StageSelect0.Popup) with its text; yes goes to the battle, no closes it. Returns the no button.</summary>
		static Button Confirm(Transform c, string name, string text, UnityAction yes, UnityAction no, out GameObject panel, out POPUPController pop)
		{
			panel = StageSelect0.Popup(name, c, "MainConfirmPanel", 800, 400, out pop, out Transform w);
			Host.Build.Text("Text", w, text, 0, 60);
			Host.Build.Button("YesButton", w, yes, "はい", 150, -120);
			return Host.Build.Button("NoButton", w, no, "いいえ", -150, -120);
		}
	}
}
