// The Title scene: ID and version, the option/inquiry/exit panels, sound switch, Google Play
// sign-in, ranking and trophies, the Twitter share, the server's version-up panel and tap to start.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Title
	{
		public static void Register()
		{
			// The image TitleManager shares to Twitter, read by SNSShare from Resources.
			Resources.Register("feature_graphic2", Assets.Sprite("feature_graphic2"));
			UnityEngine.Engine.RegisterScene("Title", Build);
		}

		// UISoundManager's lists, filled while the buttons are made.
		static List<Button> soundButtons;
		static List<int> soundCodes;

		static void Build()
		{
			soundButtons = new List<Button>();
			soundCodes = new List<int>();
			TouchEffect effect = Common.MainCamera().gameObject.AddComponent<TouchEffect>();
			effect.tapEffect = Effect("TapEffect", "tap_effect");
			effect.buttonTapEffect = Effect("ButtonTapEffect", "button_tap_effect");
			Common.Events();
			GameObject canvas = Host.Build.Canvas();
			Transform c = canvas.transform;
			TitleManager m = Host.Build.Go("TitleManager").AddComponent<TitleManager>();
			SceanSwitch scean = Host.Build.Go("SceanManager").AddComponent<SceanSwitch>();

			Host.Build.Image("BackGround", c, "title_bg", 0, 0, 1920, 1080);
			Host.Build.Image("Logo", c, "title_logo", 0, 200, 1200, 400);
			// The tap-to-start area covers the screen under the buttons; its text blinks.
			Button tap = Host.Build.Button("TapToStart", c, scean.FromTitle, null, 0, 0);
			((RectTransform)tap.transform).sizeDelta = new Vector2(1920, 1080);
			tap.image.color = new Color(1, 1, 1, 0);
			tap.gameObject.AddComponent<MyUIEvent>();
			Tap2StartController blink = tap.gameObject.AddComponent<Tap2StartController>();
			blink.startText = Host.Build.Text("StartText", tap.transform, "TAP TO START", 0, -250);

			m.id = Host.Build.Text("ID", c, "", -760, 500);
			m.mode = Host.Build.Text("Mode", c, "", -560, 500);
			m.version = Host.Build.Text("Version", c, "", 760, 500);
			Button(c, "OptionButton", "設定", 800, -460, 0, m.ShowOptionPanel);
			SoundButtonController sound = Button(c, "SoundButton", "サウンド:ON", 600, -460, 0, null).gameObject.AddComponent<SoundButtonController>();
			sound.onImage = Assets.Sprite("sound_on");
			sound.offImage = Assets.Sprite("sound_off");
			sound.GetComponent<Button>().onClick.AddListener(sound.ButtonChange);
			m.googleButton = Button(c, "GoogleButton", "Google ログイン", -800, -460, 0, m.PushGoogleSignInButton);
			Button(c, "RankingButton", "ランキング", -600, -460, 0, m.PushRankingButton);
			Button(c, "TrophyButton", "実績", -400, -460, 0, m.PushTorophyButton);
			Button(c, "TwitterButton", "ツイート", -200, -460, 0, m.PushTwitter);

			// Popup panels: a dimmed full-screen panel, its main panel sliding in (POPUPController).
			Transform main = Panel(c, "OptionPanel", "オプション", out m.optionPanel, out m.optionPanelPop);
			Button(main, "InquiryButton", "お問い合わせ", 0, 50, 0, m.ShowOtoiawasePanel);
			Button(main, "CloseButton", "閉じる", 0, -200, 1, m.DestroyOptionPanel);
			Panel(c, "InquiryPanel", "お問い合わせ: support@studio.example", out m.otoiawasePanel, out _, m.DestroyOtoiawasePanel);
			main = Panel(c, "ExitPanel", "ゲームを終了しますか？", out m.exitPanel, out m.exitPanelPop);
			Button(main, "YesButton", "はい", -200, -200, 1, m.GameExit);
			Button(main, "NoButton", "いいえ", 200, -200, 1, m.DestroyExitPanel);
			Panel(c, "ConnectingPanel", "接続中…", out m.onConnectPanel, out _);
			Panel(c, "CompletePanel", "ログインしました", out m.completeConnectPanel, out m.completePanelPop, m.DestroyCompletePanel);
			Panel(c, "FailedPanel", "ログインできませんでした", out m.failedPanel, out m.failedPanelPop, m.DestroyFailedPanel);
			Panel(c, "NoConnectPanel", "通信できませんでした", out m.noConnectPanel, out m.noConncetPanelPop, m.DestroyNoConncetPanel);
			Panel(c, "MaintenancePanel", "メンテナンス中です", out m.mentenancePanel, out _);
			// The version-up panel: the message text and its buttons are set from the server's error.
			main = Panel(c, "VersionUpPanel", "", out m.versionUpPanel, out m.versionUpPanelPop);
			m.cancel = Button(main, "CancelButton", "", -200, -200, 1, m.DestroyVesionUppanel).gameObject;
			m.update = Button(main, "UpdateButton", "", 200, -200, 0, null).gameObject;
			m.exit = Button(main, "ExitButton", "終了", 0, -200, 1, m.GameExit).gameObject;

			Host.Build.Go("BackKeyManager").AddComponent<BackKeyManagerTitle>().manager = m;
			Host.Build.Go("OnAplicationPauseCheckManager").AddComponent<OnAplicationPauseCheckManager>().noConnectPanel = m.noConnectPanel;
			UISoundManager ui = Host.Build.Go("UISoundManager").AddComponent<UISoundManager>();
			ui.buttons = soundButtons;
			ui.seNum = soundCodes;
			Host.Build.Go("DataInitializer").AddComponent<DataInitializer>();
			Host.Build.Go("DebugManager").AddComponent<DebugManager>();
			GameObject app = Host.Build.Go("VersusManager");
			app.AddComponent<VersusManager>();
			app.AddComponent<KamcordController>();
			Host.Build.Go("OmotenashiController").AddComponent<OmotenashiController>();
			Host.Build.Go("SoundManager").AddComponent<Garvevik.SoundManager>();
			Common.Fade();
			Common.Sound();
		}

		/// <summary>A button with its label, MyUIEvent, and UISoundManager's press/release sounds of the given code.</summary>
		static Button Button(Transform parent, string name, string label, float x, float y, int seCode, UnityAction action)
		{
			Button b = Host.Build.Button(name, parent, action, label, x, y);
			b.gameObject.AddComponent<MyUIEvent>();
			soundButtons.Add(b);
			soundCodes.Add(seCode);
			return b;
		}

		/// <summary>An inactive dimmed panel with its main panel (POPUPController tweening itself), a Text, and a
		/// CloseButton when close is given; returns the main panel.</summary>
		static Transform Panel(Transform canvas, string name, string text, out GameObject panel, out POPUPController pop, UnityAction close = null)
		{
			Image dim = Host.Build.Cover(name, canvas, 0.6f);
			Image main = Host.Build.Image(name.Replace("Panel", "MainPanel"), dim.transform, "popup_frame", 0, 0, 1000, 600);
			pop = main.gameObject.AddComponent<POPUPController>();
			pop.obj = main.gameObject;
			Host.Build.Text("Text", main.transform, text, 0, 100);
			if (close != null) Button(main.transform, "CloseButton", "閉じる", 0, -200, 1, close);
			panel = Host.Build.Inactive(dim.gameObject);
			return main.transform;
		}

		static GameObject Effect(string name, string sprite)
		{
			return UnityEngine.Engine.Prefab(() =>
			{
				GameObject go = Host.Build.Go(name);
				go.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(sprite);
				return go;
			});
		}
	}
}
