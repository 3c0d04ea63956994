// Stand-in for Unity's uGUI: Canvas, CanvasGroup, Graphic (colour, CrossFadeAlpha), Image, Text, Button, Scrollbar, Slider.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
		public float planeDistance = 100;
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
		public void SetAlpha (float alpha) { g.Fade (alpha, 0, true); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
		public bool raycastTarget = true;
		float from = 1, to = 1, start, duration;
		bool unscaled;
		CanvasRenderer cr;
		public CanvasRenderer canvasRenderer { get { return cr = cr ?? new CanvasRenderer { g = this }; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas> (); } }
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
		public void CrossFadeColor (Color c, float duration, bool ignoreTimeScale, bool useAlpha) { color = c; if (useAlpha) Fade (c.a, duration, ignoreTimeScale); }
		public virtual void SetAllDirty () { }
	}
	public class MaskableGraphic : Graphic { public bool maskable = true; }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite, overrideSprite;
		public Type type;
		public bool preserveAspect, fillClockwise = true;
		internal bool fillSet;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); fillSet = true; } }
	}
	public class RawImage : MaskableGraphic { public Texture texture; }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public bool resizeTextForBestFit, supportRichText = true;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		// Whether a player could press it: active, enabled, interactable, not blocked by a CanvasGroup or a hidden Canvas.
		public bool IsInteractable ()
		{
			if (!isActiveAndEnabled || !interactable) return false;
			for (Transform t = transform; t != null; t = t.parent) {
				var g = t.GetComponent<CanvasGroup> ();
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
		public float size = 0.2f;
		public int numberOfSteps;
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
		public float normalizedValue { get { return maxValue == minValue ? 0 : (v - minValue) / (maxValue - minValue); } set { this.value = minValue + value * (maxValue - minValue); } }
	}
}
