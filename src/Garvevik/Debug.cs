/*
 * Keeps an on-screen log in static lists, so every instance and every static caller share the same
 * lines. Each message goes to Unity's console and into the lists, which are trimmed from the
 * oldest end down to the capacity. OnGUI draws the lines only while the on-screen switch is on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// 画面上のログ。Log / LogWarning / LogError は UnityEngine.Debug にも出力し、
	/// 最新の行を最大行数まで残して、表示が ON のとき OnGUI で描く (警告は黄、エラーは赤)。
	/// </summary>
	public class Debug : SingletonMonoBehaviour<Debug>
	{
		private const float LineHeight = 30f;

		/// <summary>
		/// lines and colors are parallel: the same index holds a message and its colour, so they
		/// are always added and removed together.
		/// </summary>
		private static readonly List<string> lines = new List<string>();
		private static readonly List<Color> colors = new List<Color>();
		private static bool logOnScreen = false;
		private static int maxCapacity = 20;
		private static float fontAlpha = 1f;

		/// <summary>画面上のログを空にする。</summary>
		public void Init()
		{
			SetLogOnScreenClear();
		}

		public static void SetDebugLogOnScreen(bool on)
		{
			logOnScreen = on;
		}

		public static bool GetDebugLogOnScreen()
		{
			return logOnScreen;
		}

		public static void SetLogOnScreenMaxCapacity(int capacity)
		{
			// A negative capacity becomes 0, and Trim runs at once, so lowering the capacity drops
			// the oldest lines right away.
			maxCapacity = Mathf.Max(capacity, 0);
			Trim();
		}

		public static void SetLogOnScreenFontAlpha(float alpha)
		{
			fontAlpha = Mathf.Clamp01(alpha);
		}

		public static void SetLogOnScreenClear()
		{
			lines.Clear();
			colors.Clear();
		}

		public static void Log(string message)
		{
			UnityEngine.Debug.Log(message);
			Add(message, new Color(1f, 1f, 1f, 1f));
		}

		public static void LogWarning(string message)
		{
			UnityEngine.Debug.LogWarning(message);
			Add(message, Color.yellow);
		}

		public static void LogError(string message)
		{
			UnityEngine.Debug.LogError(message);
			Add(message, new Color(1f, 0f, 0f, 1f));
		}

		private static void Add(string message, Color color)
		{
			lines.Add(message);
			colors.Add(color);
			Trim();
		}

		private static void Trim()
		{
			// For example, capacity 20 and 23 lines give over 3, which removes indices 0 to 2.
			int over = lines.Count - maxCapacity;
			if (over > 0)
			{
				lines.RemoveRange(0, over);
				colors.RemoveRange(0, over);
			}
		}

		void OnGUI()
		{
			if (!logOnScreen)
			{
				return;
			}
			Color guiColor = GUI.color;
			// 新しい行ほど下に並べる
			float top = Screen.height - 10f - LineHeight * lines.Count;
			// With a screen height of 1080 and 5 lines, top is 920, so the last line spans 1040 to
			// 1070, ending 10 pixels above the bottom.
			for (int i = 0; i < lines.Count; i++)
			{
				Color color = colors[i];
				// The stored alpha is replaced by fontAlpha, so the stored colour only sets the
				// hue.
				color.a = fontAlpha;
				GUI.color = color;
				GUI.Label(new Rect(10f, top + LineHeight * i, Screen.width - 20f, LineHeight), lines[i]);
			}
			// The previous GUI colour is restored so later OnGUI drawing is not tinted.
			GUI.color = guiColor;
		}
	}
}
