// Stand-in for UnityEngine.EventSystems: the EventSystem's selection, pointer events sent to the
// handlers on an object, the raycast that finds what a press reaches, and EventTrigger. The host presses
// UI objects through EventSystem's statics.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		internal BaseEventData() { }
	}

	public class PointerEventData : BaseEventData
	{
		internal PointerEventData() { }
	}

	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public enum EventTriggerType
	{
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		internal void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers.ToArray())
			{
				if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
			}
		}
	}

	public class EventSystem : Behaviour
	{
		static EventSystem active;
		static EventSystem hidden;
		GameObject selected;

		/// <summary>The first active and enabled EventSystem in the scene; without one, a hidden one
		/// that belongs to no object, so the selection can always be read.</summary>
		public static EventSystem current
		{
			get
			{
				if (active == null || !active.isActiveAndEnabled)
				{
					active = null;
					foreach (Component c in Engine.AllComponents())
					{
						if (c is EventSystem es && es.isActiveAndEnabled)
						{
							active = es;
							break;
						}
					}
				}
				if (active != null) return active;
				return hidden ?? (hidden = new EventSystem());
			}
		}

		public GameObject currentSelectedGameObject { get { return selected; } }

		/// <summary>Host: the press that starts a click or a drag on go. As Unity's input module, it selects go
		/// if it is an enabled, interactable Selectable, and otherwise clears the selection; then pointer down is sent.</summary>
		public static void PointerDown(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return;
			Selectable selectable = go.GetComponent<Selectable>();
			current.selected = selectable != null && selectable.enabled && selectable.interactable ? go : null;
			Send(go, EventTriggerType.PointerDown, new PointerEventData());
		}

		/// <summary>Host: the release that ends a click on go: pointer up, then the click (its Button's onClick
		/// when interactable, PointerClick entries) to the handlers still active.</summary>
		public static void Release(GameObject go)
		{
			PointerUp(go);
			if (go != null) Send(go, EventTriggerType.PointerClick, new PointerEventData());
		}

		/// <summary>Host: the release that ends a drag on go (pointer up only).</summary>
		public static void PointerUp(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return;
			Send(go, EventTriggerType.PointerUp, new PointerEventData());
		}

		/// <summary>Host: the object a press on go reaches. It lands at the centre of go's rect; the topmost active graphic
		/// drawn above go there (a canvas of a higher sortingOrder, or later in the same canvas's hierarchy) takes it, and it
		/// goes up to that graphic's first ancestor that handles the event.</summary>
		public static GameObject PressTarget(GameObject go)
		{
			RectTransform rt = go.transform as RectTransform;
			List<Canvas> canvases = new List<Canvas>();
			foreach (GameObject root in Engine.roots) Canvases(root.transform, canvases);
			if (rt == null || canvases.Count == 0) return go;
			Vector3 point = PressPoint(rt);
			bool above = false;
			Graphic cover = null;
			// Drawn from the lowest sortingOrder up, in hierarchy order within one order (OrderBy keeps that order).
			foreach (Canvas canvas in canvases.OrderBy(c => c.sortingOrder))
			{
				Transform t = canvas.transform;
				while (t != null && t != go.transform) t = t.parent;
				// A canvas inside go is part of go.
				if (t == null) Raycast(canvas.transform, go.transform, point, ref above, ref cover);
			}
			if (cover == null) return go;
			for (Transform t = cover.transform; t != null; t = t.parent)
			{
				foreach (Component c in t.GetComponents<Component>())
				{
					if ((c is EventTrigger || c is IEventSystemHandler || c is Selectable) && ((Behaviour)c).isActiveAndEnabled) return t.gameObject;
				}
			}
			return cover.gameObject;
		}

		/// <summary>Host: where a press on rt lands, the centre of its rect, in its root's space.</summary>
		public static Vector3 PressPoint(RectTransform rt)
		{
			return rt.root.InverseTransformPoint(rt.TransformPoint(new Vector3(rt.rect.x + rt.rect.width / 2f, rt.rect.y + rt.rect.height / 2f, 0f)));
		}

		static void Canvases(Transform t, List<Canvas> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null && canvas.enabled) found.Add(canvas);
			foreach (Transform child in t) Canvases(child, found);
		}

		/// <summary>Walks one canvas's graphics in drawing order (nested canvases are their own groups); after target has
		/// been passed, the last graphic that holds point (in target's root's space) is the cover.</summary>
		static void Raycast(Transform t, Transform target, Vector3 point, ref bool above, ref Graphic cover)
		{
			if (!t.gameObject.activeInHierarchy) return;
			if (t == target)
			{
				above = true;
				return;
			}
			Graphic graphic = t.GetComponent<Graphic>();
			if (above && graphic != null && graphic.enabled && graphic.rectTransform != null)
			{
				Rect r = graphic.rectTransform.rect;
				Vector3 local = t.InverseTransformPoint(t.root.TransformPoint(point));
				if (local.x >= r.x && local.x <= r.x + r.width && local.y >= r.y && local.y <= r.y + r.height) cover = graphic;
			}
			foreach (Transform child in t)
			{
				if (child.GetComponent<Canvas>() == null) Raycast(child, target, point, ref above, ref cover);
			}
		}

		/// <summary>Host: a press on the field, outside the UI, clears the selection.</summary>
		public static void ClearSelection() { current.selected = null; }

		/// <summary>Sends one event to the handlers on go that are active and enabled when it starts, in component order.</summary>
		static void Send(GameObject go, EventTriggerType id, PointerEventData eventData)
		{
			List<Component> receivers = new List<Component>();
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Behaviour b && !b.isActiveAndEnabled) continue;
				receivers.Add(c);
			}
			foreach (Component c in receivers)
			{
				if (c is EventTrigger trigger) trigger.Execute(id, eventData);
				else if (id == EventTriggerType.PointerDown && c is IPointerDownHandler handler) handler.OnPointerDown(eventData);
				else if (id == EventTriggerType.PointerClick && c is Button button && button.interactable) button.onClick.Invoke();
			}
		}

		internal static void Reset()
		{
			active = null;
			hidden = null;
		}
	}
}
