/*
 * Handles clicks on a rewarded-video confirmation popup, each handler playing a button-click sound
 * through the game manager. The popup is closed by destroying the object tagged "VideoAd", this
 * component's object, or both. The video path resets the ad-source flags, marks free mode, saves
 * preferences, logs an analytics event and then shows the ad. The store path also removes the
 * current menu before switching to the store state.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAdConfirmation : MonoBehaviour
{
    private void Start()
    {
        UserPrefs.Load();
    }

    public void BtnOnClick()
    {
        // Acts only when this component's own object is named "btn_Cancel"; any other name does
        // nothing.
        if (name.Equals("btn_Cancel"))
        {
            Close();
        }

    }


    public void onVideoBtnClick()
    {
        // Clearing all source flags first leaves free mode as the only one set.
        setVideoAdVariables();
        Variables.isFreeModeBtnSource = true;
        UserPrefs.isFreeModeAllowedToPlay = true;
        UserPrefs.Save();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Rewarded Ad:Request");
        UnityAdsHelper.ShowAd("rewardedVideoZone");
        Destroy(gameObject);
    }

    public void Close()
    {
        Destroy(GameObject.FindWithTag("VideoAd"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    public void onBackBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        GameObject.Destroy(GameObject.FindWithTag("VideoAd"));
        GameObject.Destroy(gameObject);
    }

    public void onStoreBtnClick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Levels:CoinsStore");
        Destroy(GameObject.FindGameObjectWithTag("VideoAd"));
        // The current menu's object is found by using its name as a tag.
        Destroy(GameObject.FindWithTag(MenuManager.Instance.MenusArray[MenuManager.Instance.currentMenu].name));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    void setVideoAdVariables()
    {
        Variables.isFreeModeBtnSource = false;
        Variables.isPlayerUnlockBtnSource = false;
        Variables.isFreeCoinsBtnSource = false;
        Variables.isLevelUnlockBtnFreeSource = false;
    }


}
