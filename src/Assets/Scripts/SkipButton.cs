/*
 * A UI skip handler that starts gameplay through the Manager's PreviewingLevels.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour
{
    public void onBtnSkip()
    {
        GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>().SwitchToGamePlay();
    }
}
