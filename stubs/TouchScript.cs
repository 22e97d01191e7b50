// Stand-in for TouchScript's gestures: each gesture component reads UnityEngine.Input every frame
// (touches, else the left mouse button) and raises the events TouchScript would. No hit-testing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
	/// <summary>
	/// Tracks one press (first pointer down to last pointer up) and what it has become: moved past
	/// the threshold (a pan), held unmoved (a long press) or spread by two pointers (a scale). These
	/// exclude each other, so every gesture on the object agrees on them.
	/// </summary>
	public abstract class Gesture : MonoBehaviour
	{
		/// <summary>Pixels a pointer moves (or two pointers spread) before a pan (or scale) starts.</summary>
		protected const float MoveThreshold = 20f;
		/// <summary>Seconds held unmoved before a long press; a tap must be released sooner.</summary>
		protected const float HoldTime = 0.5f;

		Vector2 screenPosition;
		protected Vector2 previousScreenPosition;
		protected Vector2 startPosition;
		protected float spread, previousSpread, startSpread;
		protected bool moved, held, scaled;
		protected int count;
		bool down;
		float downTime;

		public Vector2 ScreenPosition { get { return screenPosition; } }

		public Vector2 NormalizedScreenPosition
		{
			get { return new Vector2(screenPosition.x / Screen.width, screenPosition.y / Screen.height); }
		}

		/// <summary>Called once a frame after the press state is updated, with what changed in it.</summary>
		protected abstract void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling);

		void Update()
		{
			List<Vector2> points = Pointers();
			if (points.Count == 0)
			{
				if (!down) return;
				down = false;
				Recognize(false, true, false, false, false);
				return;
			}
			Vector2 centre = Vector2.zero;
			foreach (Vector2 p in points) centre += p;
			centre = centre / points.Count;
			float newSpread = points.Count > 1 ? Vector2.Distance(points[0], points[1]) : 0f;
			bool pressed = !down;
			if (pressed)
			{
				down = true;
				moved = held = scaled = false;
				downTime = Time.unscaledTime;
			}
			if (pressed || points.Count != count)
			{
				// A pointer added or lifted: measure from here, so the centre's jump is no movement.
				count = points.Count;
				screenPosition = previousScreenPosition = startPosition = centre;
				spread = previousSpread = startSpread = newSpread;
			}
			else
			{
				previousScreenPosition = screenPosition;
				screenPosition = centre;
				previousSpread = spread;
				spread = newSpread;
			}
			bool free = !moved && !held && !scaled;
			bool startedMoving = free && Vector2.Distance(screenPosition, startPosition) >= MoveThreshold;
			bool startedScaling = free && !startedMoving && count > 1 && Mathf.Abs(spread - startSpread) >= MoveThreshold;
			bool startedHolding = free && !startedMoving && !startedScaling && Time.unscaledTime - downTime >= HoldTime;
			moved |= startedMoving;
			scaled |= startedScaling;
			held |= startedHolding;
			Recognize(pressed, false, startedMoving, startedHolding, startedScaling);
		}

		void OnDisable()
		{
			down = false;
		}

		static List<Vector2> Pointers()
		{
			List<Vector2> points = new List<Vector2>();
			if (Input.touchCount > 0)
			{
				foreach (Touch t in Input.touches)
				{
					if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) points.Add(t.position);
				}
			}
			else if (Input.GetMouseButton(0))
			{
				points.Add(Input.mousePosition);
			}
			return points;
		}
	}

	public class PressGesture : Gesture
	{
		public event EventHandler<EventArgs> Pressed;

		protected override void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling)
		{
			if (pressed && Pressed != null) Pressed(this, EventArgs.Empty);
		}
	}

	public class ReleaseGesture : Gesture
	{
		public event EventHandler<EventArgs> Released;

		protected override void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling)
		{
			if (released && Released != null) Released(this, EventArgs.Empty);
		}
	}

	/// <summary>A press released before it became a long press, a pan or a scale.</summary>
	public class TapGesture : Gesture
	{
		public event EventHandler<EventArgs> Tapped;

		protected override void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling)
		{
			if (released && !moved && !held && !scaled && Tapped != null) Tapped(this, EventArgs.Empty);
		}
	}

	public class LongPressGesture : Gesture
	{
		public event EventHandler<EventArgs> LongPressed;

		protected override void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling)
		{
			if (startedHolding && LongPressed != null) LongPressed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// LocalDeltaPosition is the pointer's movement projected from the screen onto the plane through
	/// this object facing the main camera, in this object's local space (world units for an
	/// unscaled object), as TouchScript's PanGesture gives it. The first Panned (right after
	/// PanStarted) carries the whole movement since the press; the value stays after the pan ends.
	/// </summary>
	public class PanGesture : Gesture
	{
		public event EventHandler<EventArgs> PanStarted;
		public event EventHandler<EventArgs> Panned;
		public event EventHandler<EventArgs> PanCompleted;

		Vector3 localDeltaPosition;

		public Vector3 LocalDeltaPosition { get { return localDeltaPosition; } }

		protected override void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling)
		{
			if (pressed) localDeltaPosition = Vector3.zero;
			if (released)
			{
				if (moved && PanCompleted != null) PanCompleted(this, EventArgs.Empty);
				return;
			}
			if (!moved) return;
			Vector2 from = startedMoving ? startPosition : previousScreenPosition;
			if (!startedMoving && Vector2.Distance(from, ScreenPosition) == 0f) return;
			localDeltaPosition = LocalDelta(from, ScreenPosition);
			if (startedMoving && PanStarted != null) PanStarted(this, EventArgs.Empty);
			if (Panned != null) Panned(this, EventArgs.Empty);
		}

		/// <summary>Screen pixels when there is no main camera or the object is not in front of it.</summary>
		Vector3 LocalDelta(Vector2 from, Vector2 to)
		{
			Camera cam = Camera.main;
			if (cam != null)
			{
				Vector3 a, b;
				if (Project(cam, from, out a) && Project(cam, to, out b))
				{
					return transform.InverseTransformPoint(b) - transform.InverseTransformPoint(a);
				}
			}
			return to - from;
		}

		bool Project(Camera cam, Vector2 screen, out Vector3 world)
		{
			Ray ray = cam.ScreenPointToRay(screen);
			Vector3 n = cam.transform.forward, d = ray.direction, toPlane = transform.position - ray.origin;
			float along = d.x * n.x + d.y * n.y + d.z * n.z;
			float depth = toPlane.x * n.x + toPlane.y * n.y + toPlane.z * n.z;
			world = along > 1e-6f ? ray.GetPoint(depth / along) : Vector3.zero;
			return along > 1e-6f && depth > 0f;
		}
	}

	/// <summary>LocalDeltaScale: the distance between the first two pointers now over last frame's.</summary>
	public class ScaleGesture : Gesture
	{
		public event EventHandler<EventArgs> Scaled;

		float localDeltaScale = 1f;

		public float LocalDeltaScale { get { return localDeltaScale; } }

		protected override void Recognize(bool pressed, bool released, bool startedMoving, bool startedHolding, bool startedScaling)
		{
			if (!scaled || released || count < 2) return;
			float from = startedScaling ? startSpread : previousSpread;
			if (from <= 0f || spread == from) return;
			localDeltaScale = spread / from;
			if (Scaled != null) Scaled(this, EventArgs.Empty);
		}
	}
}
