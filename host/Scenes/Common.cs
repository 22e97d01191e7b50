// Parts that most scenes hold: the camera, the fade manager, the sound managers, the event system,
// and an object with MyTouch and its gestures.
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Common
	{
		public static Camera MainCamera(float x = 0, float y = 0, float z = -10)
		{
			GameObject go = Build.Go("Main Camera", null, x, y, z);
			go.tag = "MainCamera";
			go.AddComponent<AudioListener>();
			return go.AddComponent<Camera>();
		}

		/// <summary>FadeManager with its block panel under the same root, kept across loads.</summary>
		public static FadeManager Fade(bool debugMode = false)
		{
			GameObject root = Build.Canvas("FadeCanvas");
			FadeManager fade = root.AddComponent<FadeManager>();
			Image block = Build.Image("BlockPanel", root.transform, null, 0, 0, 1920, 1080);
			block.color = new Color(0, 0, 0, 0);
			block.gameObject.SetActive(false);
			fade.blockPanel = block.gameObject;
			fade.DebugMode = debugMode;
			return fade;
		}

		/// <summary>MySampleSoundManager with the 36 SE and 2 BGM placeholder clips, each on an AudioSource.</summary>
		public static MySampleSoundManager Sound()
		{
			GameObject go = Build.Go("MySampleSoundManager");
			MySampleSoundManager sound = go.AddComponent<MySampleSoundManager>();
			foreach (string name in Assets.SoundNames(false)) sound.seClip.Add(ClipHolder(name, go.transform));
			foreach (string name in Assets.SoundNames(true)) sound.bgmClip.Add(ClipHolder(name, go.transform));
			Garvevik.MySoundManager listener = Build.Go("MySoundManager").AddComponent<Garvevik.MySoundManager>();
			listener.audioListener = listener.gameObject.AddComponent<AudioListener>();
			return sound;
		}

		static GameObject ClipHolder(string name, Transform parent)
		{
			GameObject go = Build.Go(name, parent);
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = Assets.Clip(name);
			source.volume = 1f;
			return go;
		}

		public static EventSystem Events()
		{
			return Build.Go("EventSystem").AddComponent<EventSystem>();
		}

		/// <summary>An object with MyTouch and the five gestures it reads.</summary>
		public static MyTouch Touch(GameObject go)
		{
			go.AddComponent<TapGesture>();
			go.AddComponent<PressGesture>();
			go.AddComponent<LongPressGesture>();
			go.AddComponent<PanGesture>();
			go.AddComponent<ReleaseGesture>();
			return go.AddComponent<MyTouch>();
		}
	}
}
