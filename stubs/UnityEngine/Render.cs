// Stand-in for UnityEngine's rendering types: Sprite, Texture/Texture2D, Renderer, SpriteRenderer,
// LineRenderer, and an Animator that keeps its bools and plays the host's "trigger -> event" pairs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		/// <summary>Host: a placeholder sprite with this name.</summary>
		public Sprite(string name) { this.name = name; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		static readonly Texture2D white = new Texture2D { name = "WhiteTexture" };

		public static Texture2D whiteTexture { get { return white; } }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class LineRenderer : Renderer { }

	public class Animator : Behaviour
	{
		class ClipEvent
		{
			public string trigger, method;
			public float delay;
		}

		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		List<ClipEvent> events = new List<ClipEvent>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		/// <summary>Plays the clip the trigger leads to: each of its events is sent to this object after its delay.</summary>
		public void SetTrigger(string name)
		{
			if (!isActiveAndEnabled) return;
			foreach (ClipEvent e in events)
			{
				if (e.trigger != name) continue;
				string method = e.method;
				Engine.Schedule(e.delay, () =>
				{
					if (this && isActiveAndEnabled) gameObject.SendMessage(method);
				});
			}
		}

		/// <summary>Host: SetTrigger(trigger) sends method to this object after delay seconds of game time, like an animation event.</summary>
		public void AddEvent(string trigger, string method, float delay)
		{
			events.Add(new ClipEvent { trigger = trigger, method = method, delay = delay });
		}
	}
}
