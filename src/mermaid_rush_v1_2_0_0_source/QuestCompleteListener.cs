/*
 * Attached to the buttons of the quest-complete popup, where each instance acts according to its
 * name. Start begins a repeating scale punch on img_Share. It then hides either the Facebook and
 * Twitter buttons or the Everyplay button, depending on UserPrefs.canRecord. OnBtnClick may show
 * an ad, then closes the popup, restarts, goes home, or opens a social page.
 */
using UnityEngine;

public class QuestCompleteListener : MonoBehaviour {
	
	GameObject manager;
	GameObject Share;
	
	void Start () {

		manager = GameObject.Find ("Manager");
		Share = GameObject.Find ("img_Share");
		// Every object with this script starts its own loop on the same img_Share.
		PunchLogo ();

		// When canRecord is true, Facebook and Twitter are hidden. When it is false, Everyplay is
		// hidden. Exactly one of the two sets stays visible.
		if (gameObject.name.Equals ("btn_Facebook") && UserPrefs.canRecord) {
			CanvasGroup cG = gameObject.GetComponent<CanvasGroup>();
			cG.alpha = 0;
			cG.interactable = false;
			cG.blocksRaycasts = false;
		}
		if (gameObject.name.Equals ("btn_Twitter")) {
			if (UserPrefs.canRecord) {
				CanvasGroup cG = gameObject.GetComponent<CanvasGroup>();
				cG.alpha = 0;
				cG.interactable = false;
				cG.blocksRaycasts = false;
			}
			
			// The share badge stays visible until a gem has been awarded for sharing on Twitter.
			if (!UserPrefs.gemAwardedOnTwitterShare) {
				GameObject obj = GameObject.Find ("img_Share");
				obj.GetComponent<CanvasGroup>().alpha = 1;
			}
		}

		if (gameObject.name.Equals ("btn_Everyplay") && !UserPrefs.canRecord) {

			CanvasGroup cG = gameObject.GetComponent<CanvasGroup>();
			cG.alpha = 0;
			cG.interactable = false;
			cG.blocksRaycasts = false;
		} else {
		}
	}
	
	public void OnBtnClick()
	{	
		// An ad appears when the six challenge counters add up to more than 1. For example,
		// 1+1+0+0+0+0 = 2 shows an ad, while a single 1 does not.
		if(UserPrefs.currentChallenge1+UserPrefs.currentChallenge2+UserPrefs.currentChallenge3+UserPrefs.currentChallenge4+UserPrefs.currentChallenge5+UserPrefs.currentChallenge6>1)
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		}

		if(name.Equals("btn_Resume") || name.Equals("btn_Cancel") || name.Equals("btn_Next"))
		{
			Destroy (GameObject.FindWithTag("QuestComplete"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("btn_Restart"))
		{
			Destroy (GameObject.FindWithTag("QuestComplete"));
			// Restart loads the scene by build index 2, not by name.
			Application.LoadLevel(2);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("btn_Home"))
		{
			// Home first sets the sound state to NONE, then sets a click sound along with MAINMENU
			// after requesting MenuScene.
			GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
			Destroy (GameObject.FindWithTag("QuestComplete"));
			Application.LoadLevel ("MenuScene");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		}
		else if(name.Equals("btn_Facebook"))
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
			
			ShowFacebook();
			
		}
		else if(name.Equals("btn_Twitter"))
		{
		}
		else if(name.Equals("btn_Everyplay"))
		{
		}
	}

	public void PunchLogo()
	{
		// The method schedules itself again every 2.5 seconds, each time running a 2-second punch,
		// so the animation repeats for as long as this object exists.
		Invoke ("PunchLogo", 2.5f);
		
		iTween.PunchScale(Share, new Vector3(1.5f, 1.5f, 1.5f), 2f);
	}
	void ShowFacebook()
	{
		// The flag is only set in UserPrefs here. Whether it persists depends on a later
		// UserPrefs.Save.
		UserPrefs.isFbFan=true;
		Application.OpenURL("http://www.facebook.com/examplegamestudio");
	}
	void ShowTwitter()
	{
		// Follows the same pattern as ShowFacebook, but for isTwitterAnnouncer.
		UserPrefs.isTwitterAnnouncer=true;
		Application.OpenURL("http://www.twitter.com/Brilaro");
	}
	
}
