/*
 * The preview-screen skip button requests an ad and then starts gameplay through PreviewingLevels.
 */
using UnityEngine;

public class PreviewCanvas : MonoBehaviour
{

    PreviewingLevels previewData;

    // Use this for initialization
    void Start()
    {
        previewData = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
    }

    public void SkipButton()
    {
        SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
        // previewData is set in Start, so this works only after Start has run.
        previewData.SwitchToGamePlay();
    }
}
