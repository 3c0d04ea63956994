using UnityEngine;
using UnityEngine.UI;

// Fades whole menus: each text and image cross-fades to the alpha.
public class FadeInOut : MonoBehaviour {

	public void CrossFade (Text[] texts, Image[] images, float alpha, float duration)
	{
		Fade (texts, alpha, duration);
		Fade (images, alpha, duration);
	}

	void Fade (Graphic[] graphics, float alpha, float duration)
	{
		if (graphics == null) return;
		foreach (Graphic graphic in graphics)
			if (graphic) graphic.CrossFadeAlpha (alpha, duration, true);
	}
}
