/*
 * When the dialog wakes, hides one of two restore messages based on the store's restore flag and
 * the restore-button flag; OK removes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppMessageListener : MonoBehaviour {

	public Text nothingToRestoreText;
	public Text somethingToRestoreText;


	// Use this for initialization
	void Awake () {
		// If both flags are true or both are false, neither condition holds and both texts stay
		// shown.
		if (SingletonForScripts<StoreManager>.Instance.hasPurchaseToRestore && !Variables.isBtnRestoreSource) {
			nothingToRestoreText.enabled=false;
		}

		if (!SingletonForScripts<StoreManager>.Instance.hasPurchaseToRestore && Variables.isBtnRestoreSource) {
			somethingToRestoreText.enabled=false;
		}
	}
	
	public void onOkBtnClick(){
		Destroy(gameObject);
	}
}
