// The asset registry: blank placeholder sprites and silent clips by name, and what Resources serves.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Assets
	{
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
		static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

		/// <summary>A blank placeholder sprite with this name (one object per name).</summary>
		public static Sprite Sprite(string name)
		{
			if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new UnityEngine.Sprite(name);
			return s;
		}

		/// <summary>A silent placeholder clip: BGM 60 s, jingles 3 s, other SE 1 s.</summary>
		public static AudioClip Clip(string name)
		{
			if (!clips.TryGetValue(name, out AudioClip c))
			{
				float length = name.StartsWith("bgm") ? 60f : name.StartsWith("jingle") ? 3f : 1f;
				clips[name] = c = AudioClip.Create(name, length);
			}
			return c;
		}

		/// <summary>The names of SoundIndex's constants in index order: BGM ones (bgm*) or SE ones.</summary>
		public static string[] SoundNames(bool bgm)
		{
			List<string> names = new List<string>();
			foreach (FieldInfo f in typeof(SoundIndex).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (f.Name.StartsWith("bgm") != bgm) continue;
				int i = (int)f.GetValue(null);
				while (names.Count <= i) names.Add(null);
				names[i] = f.Name;
			}
			return names.ToArray();
		}

		public static void Register()
		{
			foreach (string name in SoundNames(true)) Resources.Register("Sound/BGM/" + name, Clip(name));
			foreach (string name in SoundNames(false)) Resources.Register("Sound/SE/" + name, Clip(name));
		}
	}
}
