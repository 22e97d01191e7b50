// The console program's engine part: it registers the scenes and assets built in code, loads a
// scene, steps frames and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Garvevik;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	public class GameHost
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public bool Quit { get { return UnityEngine.Engine.quitRequested; } }

		/// <summary>A fresh start: engine, stand-ins and the game's statics reset, PlayerPrefs read from prefsPath,
		/// save (a test's saved state, written before the scene loads) run, then the scene loaded.</summary>
		public GameHost(string scene, string prefsPath = null, int seed = 0, Action save = null)
		{
			Fresh();
			UnityEngine.Random.InitState(seed);
			PlayerPrefs.LoadFrom(prefsPath);
			Registry.RegisterAll();
			if (save != null) save();
			UnityEngine.Engine.LoadScene(scene);
			// As in Unity, the first frame (Start, Update, OnGUI) runs before the screen shows or takes input.
			Frames(1);
		}

		/// <summary>Engine and stand-ins reset; every static field of the game back to its initial value.</summary>
		static unsafe void Fresh()
		{
			UnityEngine.Engine.Reset();
			foreach (Type t in typeof(MySavedataManager).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
				// Reflection runs a type initializer only once, so its body is called directly.
				if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Quit; i++) UnityEngine.Engine.Step();
		}

		public void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds / UnityEngine.Engine.FrameTime)); }

		/// <summary>Runs one typed command; returns what it shows (show, prefs), else "".</summary>
		public string Run(string line)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return "";
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1])); break;
				case "wait": Wait(F(w[1])); break;
				case "click": Click(Rest(w)); break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					Frames(1);
					break;
				case "tap": Hold(F(w[1]), F(w[2]), 0f); break;
				case "hold": Hold(F(w[1]), F(w[2]), F(w[3])); break;
				case "drag":
					if (w.Length == 6) Drag(w[1], F(w[2]), F(w[3]), F(w[4]), F(w[5]));
					else Drag(null, F(w[1]), F(w[2]), F(w[3]), F(w[4]));
					break;
				case "pinch": Pinch(F(w[1])); break;
				case "gui": GUI.Click(line.Trim().Substring(3).Trim()); Frames(1); break;
				case "dialog": Native.AnswerDialog(w[1] == "1"); Frames(1); break;
				case "signin": Social.SignInFails = w[1] == "fail"; break;
				case "server":
					if (w[1] == "ok") ServerAPI.StatusError = null;
					else ServerAPI.SetStatusError(w[2] == "1", w[3] == "1", string.Join(" ", w.Skip(4)));
					break;
				case "pause": UnityEngine.Engine.Broadcast("OnApplicationPause", w[1] == "1"); Frames(1); break;
				case "focus": UnityEngine.Engine.Broadcast("OnApplicationFocus", w[1] == "1"); Frames(1); break;
				case "send":
					Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
					Frames(1);
					break;
				case "load": Application.LoadLevel(Rest(w)); Frames(2); break;
				case "show": return Dump.Show(w.Length > 1 ? Rest(w) : null);
				case "prefs": return Dump.Prefs();
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
			return "";
		}

		static float F(string s) { return float.Parse(s, Inv); }

		/// <summary>The words after the command, as one name (object and scene names may hold spaces).</summary>
		static string Rest(string[] w) { return string.Join(" ", w.Skip(1)); }

		/// <summary>The active object at path; "path[N]" is the Nth active object whose path ends so.</summary>
		static GameObject Find(string path)
		{
			Match m = Regex.Match(path, @"^(.*)\[(\d+)\]$");
			GameObject go = m.Success ? Matches(m.Groups[1].Value).ElementAtOrDefault(int.Parse(m.Groups[2].Value) - 1) : GameObject.Find(path);
			if (go == null) throw new ArgumentException("no active object at " + path);
			return go;
		}

		static IEnumerable<GameObject> Matches(string path)
		{
			Stack<Transform> open = new Stack<Transform>(UnityEngine.Engine.Roots.Reverse().Select(r => r.transform));
			while (open.Count > 0)
			{
				Transform t = open.Pop();
				if (!t.gameObject.activeInHierarchy) continue;
				if (("/" + Dump.Path(t)).EndsWith("/" + path)) yield return t.gameObject;
				foreach (Transform child in t.Cast<Transform>().Reverse()) open.Push(child);
			}
		}

		/// <summary>A finger down on the object and up again: the UI events, and a press the gestures see too.</summary>
		public void Click(string path)
		{
			GameObject pressed = Find(path);
			GameObject go = EventSystem.PressTarget(pressed);
			// The finger lands at the centre of PATH and the pointer stays there after it lifts.
			Vector2 point = ScreenPoint(pressed, Input.mousePosition);
			EventSystem.PointerDown(go);
			Input.SetMouse(point, true);
			Frames(1);
			Input.SetMouse(point, false);
			EventSystem.Release(go);
			// The frame of the release, and the next one, where the one-frame tap and pan flags are read and cleared.
			Frames(2);
		}

		/// <summary>The screen pixel (origin bottom left) at the centre of a UI object, through its root canvas's rect;
		/// otherwise for an object outside a canvas.</summary>
		static Vector2 ScreenPoint(GameObject go, Vector2 otherwise)
		{
			RectTransform rt = go.transform as RectTransform;
			RectTransform root = go.transform.root as RectTransform;
			if (rt == null || root == null) return otherwise;
			Vector3 p = EventSystem.PressPoint(rt);
			return new Vector2((p.x - root.rect.x) / root.rect.width * Screen.width, (p.y - root.rect.y) / root.rect.height * Screen.height);
		}

		public void Hold(float x, float y, float seconds)
		{
			EventSystem.ClearSelection();
			Input.SetMouse(new Vector2(x, y), true);
			Frames(1);
			Wait(seconds);
			Input.SetMouse(new Vector2(x, y), false);
			Frames(1);
		}

		public void Drag(string path, float x1, float y1, float x2, float y2)
		{
			GameObject go = path != null ? EventSystem.PressTarget(Find(path)) : null;
			if (go != null) EventSystem.PointerDown(go);
			else EventSystem.ClearSelection();
			Input.SetMouse(new Vector2(x1, y1), true);
			Frames(1);
			const int steps = 10;
			for (int i = 1; i <= steps; i++)
			{
				Input.SetMouse(new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps), true);
				Frames(1);
			}
			Input.SetMouse(new Vector2(x2, y2), false);
			if (go != null) EventSystem.PointerUp(go);
			// Two frames, as after a click.
			Frames(2);
		}

		public void Pinch(float factor)
		{
			EventSystem.ClearSelection();
			Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
			float d0 = 200f;
			const int steps = 10;
			for (int i = 0; i <= steps + 1; i++)
			{
				float d = d0 * (1f + (factor - 1f) * Mathf.Min(i, steps) / steps) / 2f;
				TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
				Input.SetTouches(Touch(0, c - new Vector2(d, 0), phase), Touch(1, c + new Vector2(d, 0), phase));
				Frames(1);
			}
			Input.SetTouches();
			Frames(1);
		}

		static Touch Touch(int id, Vector2 position, TouchPhase phase)
		{
			return new Touch { fingerId = id, position = position, phase = phase };
		}

		/// <summary>Saves PlayerPrefs as the player does on quit.</summary>
		public void End() { PlayerPrefs.Save(); }
	}
}
