/*
 * Attached to several buttons of the player-selection menu, where each instance acts according to
 * its GameObject name. Start points the canvas at the main camera and fills the coin label. It
 * finds the labels, bar panels and unlock button by tag or name. It makes sure a ReferenceScript
 * exists, then applies SetStats for the saved playerID. BtnOnClick dispatches on the name.
 * SetStats shows or hides the lock and unlock overlays and resets all twenty stat bar images.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerSelectionListener : MonoBehaviour {
	#region Variables Declaration
	
	private GameObject moreGamesLabel;
	private GameObject levelLabel;
	private GameObject coinsLabel;
	private GameObject[] lionsArray;
	private PlayerSelectionCamera moveCamera;
	private CanvasGroup unlockCG;
	private CanvasGroup lockCG;
	
	private GameObject healthBarPanel;
	private GameObject attackBarPanel;
	private GameObject wolfPrice;
	private GameObject wolfName;
	private GameObject wolfDesc;
	private GameObject unlockBtn;
	private static bool isDisable=false;
	private ReferenceScript references;
	
	#endregion
	
	
	#region Buitl-In Methods
	void Start () 
	{
		// Each object with this script needs its own Canvas component.
		this.gameObject.GetComponent<Canvas>().worldCamera=Camera.main;
		
		// btn_Unlock starts hidden. SetStats at the end of Start then sets its visibility from the
		// lock state.
		if(this.gameObject.name.Equals("btn_Unlock"))
		{
			unlockCG = this.GetComponent<CanvasGroup>();
			unlockCG.alpha=0f;
			unlockCG.interactable=false;
			unlockCG.blocksRaycasts=false;
		}
		
		coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
		coinsLabel.transform.GetComponent<Text>().text=UserPrefs.totalCoins.ToString();
		
		attackBarPanel=GameObject.Find("AttackBarPanel");
		healthBarPanel=GameObject.Find("HealthBarPanel");
		unlockBtn=GameObject.Find("btn_Unlock");
		
		wolfPrice=GameObject.FindWithTag("lbl_WolfPrice");
		wolfName=GameObject.FindWithTag("WolfName");
		wolfDesc=GameObject.FindWithTag("lbl_WolfDescription");
		
		// If no object is tagged "Referrer", the "Referrer" prefab is loaded from Resources. This
		// way GetSprite in SetStats always has a ReferenceScript to call.
		if (GameObject.FindWithTag("Referrer") == null) 
		{
			GameObject obj = (GameObject)Instantiate(Resources.Load("Referrer"));
			references = obj.GetComponent<ReferenceScript>();
		} 
		else 
		{
			references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		}
		// unlockCG is reassigned from the object named btn_Unlock, so every instance controls that
		// same button, whichever object it sits on.
		unlockCG=unlockBtn.GetComponent<CanvasGroup>();
		lockCG = GameObject.FindWithTag("lock_SelectionMenu").GetComponent<CanvasGroup>();
		SetStats (UserPrefs.playerID);
	}
	#endregion
	
	
	#region Button Event Handling
	public void BtnOnClick()
	{
		Debug.Log (this);
		if(name.Equals("btn_Play"))
		{
			// A locked player makes Play return silently, with no sound and no menu switch.
			if(!UserPrefs.playerUnlockArray[UserPrefs.playerID])
				return;
			//logging Design event at "PlayerSelection:Play"
			GAManager.Instance.LogDesignEvent("PlayerSelection:Play");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
			MenuManager.Instance.SwitchNextMenu();
		}
		else if(name.Equals("btn_Back"))
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
			MenuManager.Instance.SwitchPreviousMenu();
			
		}
		else if(name.Equals("btn_Store"))
		{
			//logging Design event at "PlayerSelection:Store"
			GAManager.Instance.LogDesignEvent("PlayerSelection:Store");
			// The selection menu is destroyed before the state switches to STORE.
			Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
			
		}
		else if(name.Equals("btn_Unlock"))
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		}

	}
	
	// re-usable methods
	
	private void PurchasePackage(int requiredCoins)
	{
		
	}

	/// <summary>
	/// index must be valid for playerUnlockArray. An unlocked entry hides both overlays and makes
	/// them ignore clicks. A locked entry shows both overlays and makes them clickable.
	/// </summary>
	public void SetStats(int index)
	{
		if (UserPrefs.playerUnlockArray [index]) {
			unlockCG.alpha=0f;
			unlockCG.interactable=false;
			unlockCG.blocksRaycasts=false;
			lockCG.alpha=0f;
			lockCG.interactable=false;
			lockCG.blocksRaycasts=false;

				} else {
			unlockCG.alpha=1f;
			unlockCG.interactable=true;
			unlockCG.blocksRaycasts=true;
			lockCG.alpha=1f;
			lockCG.interactable=true;
			lockCG.blocksRaycasts=true;

				}

		// Each of the ten bars gets the "disable" sprite whatever the index. The children
		// WolfAttackbar_1 to _10 must exist, because Find's result is dereferenced directly.
		for (int i = 1; i<=10; i++) 
		{
			GameObject wolfAttack=attackBarPanel.transform.Find ("WolfAttackbar_" + i.ToString()).gameObject;
			wolfAttack.GetComponent<Image>().sprite=references.GetSprite("disable");
		}

		for (int i = 1; i<=10; i++) 
		{
			GameObject wolfHealth=healthBarPanel.transform.Find ("WolfHealthbar_" + i.ToString()).gameObject;
			wolfHealth.GetComponent<Image>().sprite=references.GetSprite("disable");
		}
	}
	/// <summary>
	/// Only refreshes the label text. coinsLabel is set in Start, so this must not be called before
	/// Start.
	/// </summary>
	public void UpdateCoins()
	{
		coinsLabel.GetComponent<Text>().text=UserPrefs.totalCoins.ToString();
	}
	
	#endregion
}
