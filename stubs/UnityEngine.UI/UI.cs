// Stand-in for UnityEngine.UI (Graphic, Text, Image, Selectable, Button, Slider, ColorBlock) and
// UnityEngine.Canvas: plain state the scripts and the host's screen dump read; no layout or drawing.
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		/// <summary>The object's RectTransform (Unity guarantees one; build UI objects with typeof(RectTransform)).</summary>
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct ColorBlock
	{
		public Color normalColor;
		public Color disabledColor;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = new Color(1f, 1f, 1f, 1f), disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.502f) };

		/// <summary>The Image on the same object (the target graphic Unity's editor assigns a Button).</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float current;

		/// <summary>Clamped to 0..1, the default range.</summary>
		public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
	}
}
