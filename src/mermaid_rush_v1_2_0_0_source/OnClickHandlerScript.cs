/*
 * Passes the clicked object on to the SubMenusListener created in a field.
 */
using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour {
	
	SubMenusListener sml = new SubMenusListener ();
	
	public void OnClick (GameObject obj)
	{
		sml.myOnClick (obj);
	}
}
