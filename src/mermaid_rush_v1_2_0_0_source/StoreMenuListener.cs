/*
 * Runs the store menu. On start it fills the coin and gem labels from the saved totals. Each
 * button picks its action from its own object name, either buying a package or closing the menu,
 * and the labels can be refreshed after the totals change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenuListener : MonoBehaviour 
{
	private GameObject coinsLabel;
	private GameObject gemsLabel;
	private GameObject PurchasePanel;
	// Use this for initialization
	void Start () 
	{
		coinsLabel = GameObject.FindWithTag("lbl_CoinsStoreMenu");
		coinsLabel.GetComponent<Text>().text=UserPrefs.totalCoins.ToString();
		gemsLabel = GameObject.FindWithTag("lbl_GemsStoreMenu");
		gemsLabel.GetComponent<Text>().text=UserPrefs.totalGems.ToString();
	}
	public void BtnOnClick()
	{
		// Dispatch goes by the GameObject's name, so renaming a button in the scene makes its
		// click do nothing.
		if(name.Equals("btn_Package1"))
		{
			GameManager.Instance.PurchasePackage("com.brilaro.mermaid.coins2500gems8");
		}
		else if(name.Equals("btn_Package2"))
		{
			GameManager.Instance.PurchasePackage("com.brilaro.mermaid.coins2500gems8");
		}
		else if(name.Equals("btn_Package3"))
		{
			GameManager.Instance.PurchasePackage("com.brilaro.mermaid.coins6500");
		}
		else if(name.Equals("btn_Package4"))
		{
			GameManager.Instance.PurchasePackage("com.brilaro.mermaid.gems35");
		}
		else if(name.Equals("btn_Package5"))
		{
			GameManager.Instance.PurchasePackage("com.brilaro.mermaid.coins7500gems45");
		}
		
		else if(name.Equals("btn_Back"))
		{
			Destroy(GameObject.FindWithTag("StoreMenu"));
			// Going back to a state other than crash or time-over also restarts the main menu.
			// After a crash or time-over, only the previous state is restored.
			if(GameManager.Instance.GetPreviousGameState()!=GameManager.GameState.CRASHED && GameManager.Instance.GetPreviousGameState()!=GameManager.GameState.TIMEOVER)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
				MenuManager.Instance.StartMenu();
			}
			else
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
			}
		}
		
	}
	/// <summary>
	/// Turns on the ad-skip preference and saves it.
	/// </summary>
	public void Removeads()
	{
		UserPrefs.isIgnoreAds=true;
		UserPrefs.Save ();
	}
	public void UpdateCoinsGems()
	{
		// Reuses the labels found in Start, so this must not run before Start has run.
		coinsLabel.GetComponent<Text>().text=UserPrefs.totalCoins.ToString();
		gemsLabel.GetComponent<Text>().text=UserPrefs.totalGems.ToString();
	}
}
