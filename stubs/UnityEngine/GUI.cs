// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin), GUIText and TextAsset. The host clicks an
// IMGUI button by its label and reads what the last OnGUI pass drew (labels, buttons, textures with GUI.color's alpha).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> drawn = new List<string>();
		static string pendingClick;
		static string activeClick;

		public static Color color = new Color(1f, 1f, 1f, 1f);
		public static GUISkin skin;

		/// <summary>What the last OnGUI pass drew, one "[Kind] text" entry each, in drawing order.</summary>
		public static IReadOnlyList<string> Shown { get { return drawn.ToArray(); } }

		/// <summary>Host: the first button with this label in the next frame's OnGUI returns true.</summary>
		public static void Click(string label) { pendingClick = label; }

		public static bool Button(Rect position, string text)
		{
			drawn.Add("[Button] " + text);
			if (activeClick == null || activeClick != text) return false;
			activeClick = null;
			return true;
		}

		public static void Label(Rect position, string text) { drawn.Add("[Label] " + text); }

		public static void Box(Rect position, string text) { drawn.Add("[Box] " + text); }

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("[Texture] " + image.name + " alpha=" + color.a.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>Engine: a click waits for the next OnGUI pass.</summary>
		internal static bool ClickPending { get { return pendingClick != null; } }

		internal static void BeginFrame()
		{
			drawn.Clear();
			activeClick = pendingClick;
			pendingClick = null;
		}

		internal static void Reset()
		{
			drawn.Clear();
			pendingClick = activeClick = null;
			color = new Color(1f, 1f, 1f, 1f);
			skin = null;
		}
	}

	public class GUISkin : Object { }

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text) { content = text ?? ""; }

		public string text { get { return content; } }
	}
}
