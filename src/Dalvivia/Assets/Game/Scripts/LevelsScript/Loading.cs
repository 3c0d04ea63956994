/*
 * Fades in the loading screen's child UI on scene build indices 1 and 2, and shows the ad image
 * unless UserPrefs.isIgnoreAds is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private Image[] Images;
    private Text[] Text;
    private FadeInOut fadeInOut;

    [SerializeField]
    private Image AdsImage;

    private void Awake()
    {
        if (Application.loadedLevel == 1 || Application.loadedLevel == 2)
        {
            fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
            Images = GetComponentsInChildren<Image>();
            Text = GetComponentsInChildren<Text>();
            // Called twice: the first call, with both values zero, sets the starting state, and
            // the second fades from it.
            fadeInOut.CrossFade(Text, Images, 0f, 0f);
            fadeInOut.CrossFade(Text, Images, 1f, 0.4f);
        }
        if(UserPrefs.isIgnoreAds)
        {
            AdsImage.enabled = false;
        }
        else
        {
            AdsImage.enabled = true;
        }
    }
}
