// The screen as text: what `show` and `prefs` print.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Garvevik;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Dump
	{
		/// <summary>
		/// Invariant culture and at most two decimals, so 0.5 prints as "0.5" and 1 as "1" whatever
		/// the locale.
		/// </summary>
		static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		/// <summary>" color=(r, g, b, a)", or nothing for opaque white.</summary>
		static string Colour(Color c)
		{
			if (c.r == 1f && c.g == 1f && c.b == 1f && c.a == 1f) return "";
			return " color=(" + N(c.r) + ", " + N(c.g) + ", " + N(c.b) + ", " + N(c.a) + ")";
		}

		/// <summary>
		/// Names joined by slashes from the root down; a root is just its own name.
		/// </summary>
		public static string Path(Transform t)
		{
			return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
		}

		/// <summary>The scene name, then a line per active object that shows something, then the IMGUI of the last frame.</summary>
		public static string Show(string path = null)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("== ").Append(Application.loadedLevelName).Append('\n');
			Transform from = null;
			if (path != null)
			{
				GameObject go = GameObject.Find(path);
				// An unknown path prints only the scene line and this note, with no IMGUI, sound
				// or dialog lines.
				if (go == null) return sb.Append("(nothing at ").Append(path).Append(")\n").ToString();
				from = go.transform;
			}
			foreach (GameObject root in UnityEngine.Engine.Roots)
			{
				// With a path, only the root that holds the object is walked, starting at the
				// object, so only its subtree prints.
				if (from == null || from.root == root.transform) Walk(from ?? root.transform, sb);
			}
			// IMGUI, playing sounds and the dialog belong to the whole screen, so a subtree dump
			// leaves them out.
			if (path == null)
			{
				foreach (string entry in GUI.Shown) sb.Append(entry).Append('\n');
				foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
				{
					// The printed volume is the source's times the listener's, e.g. 0.8 and 0.5
					// print 0.4.
					if (source.isPlaying) sb.Append("[Playing] ").Append(source.clip.name).Append(" volume=").Append(N(source.volume * AudioListener.volume)).Append('\n');
				}
				if (Native.PendingDialog != null) sb.Append("[Dialog] ").Append(Native.PendingDialog).Append('\n');
			}
			return sb.ToString();
		}

		static void Walk(Transform t, StringBuilder sb)
		{
			// An inactive object hides its whole subtree, so its children are not visited.
			if (!t.gameObject.activeInHierarchy) return;
			string line = Describe(t.gameObject);
			// An object that shows nothing gets no line, but its children are still walked.
			if (line.Length > 0) sb.Append(Path(t)).Append(line).Append('\n');
			foreach (Transform child in t) Walk(child, sb);
		}

		static string Describe(GameObject go)
		{
			StringBuilder sb = new StringBuilder();
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"').Append(Colour(text.color));
			GUIText guiText = go.GetComponent<GUIText>();
			if (guiText != null && guiText.enabled) sb.Append(" guitext=\"").Append(guiText.text.Replace("\n", "\\n")).Append('"');
			Image image = go.GetComponent<Image>();
			Button button = go.GetComponent<Button>();
			if (image != null && image.enabled)
			{
				sb.Append(" image=").Append(image.sprite != null ? image.sprite.name : "-");
				// An interactable button tints its image with its normal colour, as its colour transition does.
				Color tint = button != null && button.interactable ? button.colors.normalColor : new Color(1f, 1f, 1f, 1f);
				// E.g. a white image on an interactable button whose normal colour has alpha 0.5
				// prints color=(1, 1, 1, 0.5).
				sb.Append(Colour(new Color(image.color.r * tint.r, image.color.g * tint.g, image.color.b * tint.b, image.color.a * tint.a)));
			}
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if (sr != null) sb.Append(" sprite=").Append(sr.sprite != null ? sr.sprite.name : "-").Append(Colour(sr.color));
			// Scale is printed only for an object that shows something, and only when it is not
			// (1, 1, 1).
			if (sb.Length > 0 && go.transform.localScale != Vector3.one)
			{
				Vector3 s = go.transform.localScale;
				sb.Append(" scale=(").Append(N(s.x)).Append(", ").Append(N(s.y)).Append(", ").Append(N(s.z)).Append(')');
			}
			// A block stretched over its button from anchorMin.y up (the skill's cooldown): its fill is that edge.
			if (image != null && image.enabled && image.rectTransform.anchorMin.y != 0.5f) sb.Append(" fill=").Append(N(image.rectTransform.anchorMin.y));
			if (button != null) sb.Append(button.interactable ? " [button]" : " [button disabled]");
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) sb.Append(" slider=").Append(N(slider.value));
			Camera camera = go.GetComponent<Camera>();
			if (camera != null && camera.enabled) sb.Append(" camera");
			// Position alone never makes a line: an object that shows none of the above gives "".
			if (sb.Length == 0) return "";
			// UI objects print their anchored position in 2D, others their world position in 3D;
			// zero prints nothing.
			if (go.transform is RectTransform rt && (rt.anchoredPosition.x != 0 || rt.anchoredPosition.y != 0))
			{
				sb.Append(" at (").Append(N(rt.anchoredPosition.x)).Append(", ").Append(N(rt.anchoredPosition.y)).Append(')');
			}
			else if (!(go.transform is RectTransform) && go.transform.position != Vector3.zero)
			{
				Vector3 p = go.transform.position;
				sb.Append(" at (").Append(N(p.x)).Append(", ").Append(N(p.y)).Append(", ").Append(N(p.z)).Append(')');
			}
			return sb.ToString();
		}

		public static string Prefs()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in PlayerPrefs.All()) sb.Append(kv.Key).Append(" = ").Append(kv.Value).Append('\n');
			return sb.ToString();
		}
	}
}
