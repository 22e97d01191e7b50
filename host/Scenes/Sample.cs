// The framework sample scenes: SampleScene (the maker's sample and debug menu, drawn with OnGUI) and
// KamcordTest (the video recording menu of MenuControllerForKamcord).
using Garvevik;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Sample
	{
		/// <summary>
		/// Each name is used twice: as a resource path under Sound/BGM/ or Sound/SE/ in Register,
		/// and as a clip holder in BuildSample.
		/// </summary>
		static readonly string[] bgm = { "sample_bgm01", "sample_bgm02" };
		static readonly string[] se = { "sample_se01", "sample_se02" };

		public static void Register()
		{
			// For example, sample_se02 is registered at "Sound/SE/sample_se02" with the clip of
			// the same name.
			foreach (string name in bgm) Resources.Register("Sound/BGM/" + name, Assets.Clip(name));
			foreach (string name in se) Resources.Register("Sound/SE/" + name, Assets.Clip(name));
			// The image the sample's Twitter and LINE shares name.
			Resources.Register("TestShareResourcesImgToTwitter", Assets.Sprite("TestShareResourcesImgToTwitter"));
			// Each scene name is tied to the method that builds its objects.
			UnityEngine.Engine.RegisterScene("SampleScene", BuildSample);
			UnityEngine.Engine.RegisterScene("KamcordTest", BuildKamcord);
		}

		static void BuildSample()
		{
			Common.MainCamera();
			SampleScene sample = Host.Build.Go("SampleScene").AddComponent<SampleScene>();
			sample.Skin = new GUISkin { name = "SampleSkin" };
			sample.TimestampText = GuiText("TimestampText", "timestamp");
			sample.GarvevikFWVerText = GuiText("GarvevikFWVerText", "");
			sample.AppVerText = GuiText("AppVerText", "");
			sample.IDText = GuiText("IDText", "");
			sample.VersionText = new TextAsset("1.0.3,42") { name = "version" };
			sample.CursorParticle = Cursor("CursorParticle", "cursor_particle");
			sample.CursorAnim = Cursor("CursorAnim", "cursor_anim");
			Host.Build.Go("GarvevikSystem").AddComponent<GarvevikSystem>();
			Host.Build.Go("Debug").AddComponent<Garvevik.Debug>();
			Host.Build.Go("SocialManager").AddComponent<SocialManager>();
			// Index 0 is a slot SampleSoundID leaves unused; 1 and 2 are the sample's clips.
			GameObject go = Host.Build.Go("MySampleSoundManager");
			MySampleSoundManager sound = go.AddComponent<MySampleSoundManager>();
			// The null-clip holder must be added before the loop, so that sample_bgm01 lands at
			// index 1 and sample_bgm02 at index 2; the same holds for SE0 and the se list.
			sound.bgmClip.Add(Common.ClipHolder(go.transform, "BGM0", null));
			foreach (string name in bgm) sound.bgmClip.Add(Common.ClipHolder(go.transform, name, name));
			sound.seClip.Add(Common.ClipHolder(go.transform, "SE0", null));
			foreach (string name in se) sound.seClip.Add(Common.ClipHolder(go.transform, name, name));
			Common.Fade(true);
		}

		/// <summary>
		/// Creates a GameObject of the given name with a GUIText showing the given text; only the
		/// timestamp text starts non-empty.
		/// </summary>
		static GUIText GuiText(string name, string text)
		{
			GUIText t = Host.Build.Go(name).AddComponent<GUIText>();
			t.text = text;
			return t;
		}

		/// <summary>
		/// Returns the GameObject rather than the renderer, showing the named sprite.
		/// </summary>
		static GameObject Cursor(string name, string sprite)
		{
			GameObject go = Host.Build.Go(name);
			go.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(sprite);
			return go;
		}

		/// <summary>
		/// Builds a pause menu image with four buttons as its children, so deactivating the menu
		/// also hides the buttons. Stop calls StopRecord(false) and Stop &amp; Share calls
		/// StopRecord(true), and both share buttons go into the same list.
		/// </summary>
		static void BuildKamcord()
		{
			Common.MainCamera();
			Common.Events();
			GameObject canvas = Host.Build.Canvas();
			GameObject pause = Host.Build.Image("PauseMenu", canvas.transform, "pause_menu", 0, 0, 800, 600).gameObject;
			MenuControllerForKamcord menu = Host.Build.Go("MenuController").AddComponent<MenuControllerForKamcord>();
			menu.pauseMenu = pause;
			menu.recordButton = Triggered("RecordButton", pause.transform, "Record", -240, 0, menu.RecordVideo);
			menu.stopButton = Triggered("StopButton", pause.transform, "Stop", 0, 0, () => menu.StopRecord(false));
			menu.shareButtons.Add(Triggered("ShareButton", pause.transform, "Share", 240, 0, menu.ShareVideo));
			menu.shareButtons.Add(Triggered("StopShareButton", pause.transform, "Stop & Share", 0, -120, () => menu.StopRecord(true)));
			Host.Build.Go("KamcordController").AddComponent<KamcordController>();
		}

		/// <summary>A button whose action runs from its EventTrigger's click entry (so disabling the trigger stops it).</summary>
		static Button Triggered(string name, Transform parent, string label, float x, float y, UnityAction action)
		{
			// The button gets no onClick action, so a click runs the action only through the
			// EventTrigger entry added below.
			Button button = Host.Build.Button(name, parent, null, label, x, y);
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
			// The pointer event data is ignored; the captured action runs with no arguments.
			entry.callback.AddListener(data => action());
			button.gameObject.AddComponent<EventTrigger>().triggers.Add(entry);
			return button;
		}
	}
}
