// Stand-in for UnityEngine.Input (mouse, keys, touches) with the host's setters: the host sets the
// state before a frame, and the engine calls EndFrame after it.
using System;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 mouse;
		static bool pressed, wasPressed;
		static KeyCode? keyDown;
		static Touch[] current = new Touch[0];

		/// <summary>Kept as set; the host feeds mouse and touches separately, so touches never move the mouse.</summary>
		public static bool simulateMouseWithTouches = true;

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return button == 0 && pressed; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }

		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }

		public static int touchCount { get { return current.Length; } }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= current.Length) throw new ArgumentException("Index out of bounds.");
			return current[index];
		}

		/// <summary>Host: the left button and pointer for the coming frame (down when pressed now but not last frame).</summary>
		public static void SetMouse(Vector2 position, bool isPressed)
		{
			mouse = position;
			pressed = isPressed;
		}

		/// <summary>Host: the key is down for the coming frame only.</summary>
		public static void PressKey(KeyCode key) { keyDown = key; }

		/// <summary>Host: the touches of the coming frame; after it, ended ones go and the rest turn Stationary.</summary>
		public static void SetTouches(params Touch[] touches) { current = (Touch[])touches.Clone(); }

		internal static void EndFrame()
		{
			keyDown = null;
			wasPressed = pressed;
			current = Array.FindAll(current, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
			for (int i = 0; i < current.Length; i++) current[i].phase = TouchPhase.Stationary;
		}

		internal static void Reset()
		{
			mouse = Vector3.zero;
			pressed = wasPressed = false;
			keyDown = null;
			current = new Touch[0];
			simulateMouseWithTouches = true;
		}
	}
}
