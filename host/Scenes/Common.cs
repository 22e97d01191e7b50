// Parts that most scenes hold: the camera, the fade manager, the sound managers, the event system,
// and an object with MyTouch and its gestures.
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;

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
			// Drawn above every scene's canvas, so its block panel covers them.
			root.GetComponent<Canvas>().sortingOrder = 100;
			fade.blockPanel = Build.Inactive(Build.Cover("BlockPanel", root.transform, 0).gameObject);
			fade.DebugMode = debugMode;
			return fade;
		}

		/// <summary>MySampleSoundManager with the 36 SE and 2 BGM placeholder clips, each on an AudioSource.</summary>
		public static MySampleSoundManager Sound()
		{
			GameObject go = Build.Go("MySampleSoundManager");
			MySampleSoundManager sound = go.AddComponent<MySampleSoundManager>();
			foreach (string name in Assets.SoundNames(false)) sound.seClip.Add(ClipHolder(go.transform, name, name));
			foreach (string name in Assets.SoundNames(true)) sound.bgmClip.Add(ClipHolder(go.transform, name, name));
			Garvevik.MySoundManager listener = Build.Go("MySoundManager").AddComponent<Garvevik.MySoundManager>();
			listener.audioListener = listener.gameObject.AddComponent<AudioListener>();
			return sound;
		}

		/// <summary>A sound manager's clip slot: an object with an AudioSource at full volume holding the clip (none when null).</summary>
		public static GameObject ClipHolder(Transform parent, string name, string clip)
		{
			AudioSource source = Build.Go(name, parent).AddComponent<AudioSource>();
			if (clip != null) source.clip = Assets.Clip(clip);
			source.volume = 1f;
			return source.gameObject;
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
