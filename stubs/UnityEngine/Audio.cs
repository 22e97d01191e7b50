// Stand-in for Unity's audio: AudioClip (name and length only), AudioSource (a clock that runs while
// playing, printing "[Audio] play <clip>" when it starts) and AudioListener.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		float seconds;

		/// <summary>Host: a clip of the given name and length in seconds.</summary>
		public static AudioClip Create(string name, float lengthSeconds)
		{
			return new AudioClip { name = name, seconds = lengthSeconds };
		}

		public float length { get { return seconds; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float level = 1f;
		float position;
		bool playing;
		bool paused;

		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

		public bool isPlaying { get { return playing; } }

		/// <summary>Seconds into the clip.</summary>
		public float time { get { return position; } }

		/// <summary>Starts the clip from the beginning, or resumes it when paused.</summary>
		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			if (clip == null) return;
			if (!paused) position = 0f;
			paused = false;
			playing = true;
			System.Console.WriteLine("[Audio] play " + clip.name);
		}

		public void Stop()
		{
			playing = paused = false;
			position = 0f;
		}

		public void Pause()
		{
			if (!playing) return;
			playing = false;
			paused = true;
		}

		/// <summary>Advances every playing source by dt of unscaled time; a disabled source stops.</summary>
		internal static void Tick(float dt)
		{
			foreach (Component c in Engine.AllComponents())
			{
				if (!(c is AudioSource s) || !s.playing) continue;
				if (!s.isActiveAndEnabled || s.clip == null) { s.Stop(); continue; }
				s.position += dt;
				float end = s.clip.length;
				if (s.position < end) continue;
				if (s.loop && end > 0f) s.position %= end;
				else if (s.loop) s.position = 0f;
				else s.Stop();
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;

		internal static void Reset() { volume = 1f; }
	}
}
