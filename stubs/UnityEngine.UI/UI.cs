// Stand-in for Unity's uGUI: Canvas, CanvasGroup, Graphic (colour, CrossFadeAlpha), Image, Text, Button, Scrollbar, Slider.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
	}
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}
	public sealed class CanvasRenderer
	{
		internal UI.Graphic g;
		public float GetAlpha () { return g.Alpha; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
		float from = 1, to = 1, start, duration;
		bool unscaled;
		CanvasRenderer cr;
		public CanvasRenderer canvasRenderer { get { return cr = cr ?? new CanvasRenderer { g = this }; } }
		protected internal override void OnCloned (Func<Object, Object> remap) { cr = null; }

		// The alpha a cross fade has reached (Unity keeps it in the CanvasRenderer, apart from color).
		internal float Alpha {
			get {
				float now = unscaled ? Time.unscaledTime : Time.time;
				return duration <= 0 || now >= start + duration ? to : Mathf.Lerp (from, to, (now - start) / duration);
			}
		}
		internal void Fade (float alpha, float d, bool ignoreTimeScale)
		{
			from = Alpha; to = alpha; duration = d; unscaled = ignoreTimeScale;
			start = unscaled ? Time.unscaledTime : Time.time;
		}
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) { Fade (alpha, duration, ignoreTimeScale); }
	}
	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		internal bool fillSet;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); fillSet = true; } }
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		// Whether a player could press it: active, enabled, interactable, not blocked by a CanvasGroup or a hidden Canvas.
		public bool IsInteractable ()
		{
			if (!isActiveAndEnabled || !interactable) return false;
			for (Transform t = transform; t != null; t = t.parent) {
				var g = t.GetComponent<CanvasGroup> ();
				// Unlike Unity's IsInteractable, which looks only at interactable and the groups'
				// interactable flags, this stub also treats a group with blocksRaycasts off as
				// blocking, and an inactive or disabled object as not interactable.
				if (g != null && g.enabled && (!g.interactable || !g.blocksRaycasts)) return false;
				if (g != null && g.enabled && g.ignoreParentGroups) break;
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public void Press () { if (IsInteractable ()) onClick.Invoke (); }
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent ();
		float v;
		public float value { get { return v; } set { value = Mathf.Clamp01 (value); if (value == v) return; v = value; onValueChanged.Invoke (v); } }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent ();
		public float minValue, maxValue = 1;
		public bool wholeNumbers;
		float v;
		public float value { get { return v; } set { value = Mathf.Clamp (value, minValue, maxValue); if (wholeNumbers) value = Mathf.Round (value); if (value == v) return; v = value; onValueChanged.Invoke (v); } }
	}
}
