/*
 * Connects the throttle scrollbar (FlyBar) and the button-press flag to the player's TapControl,
 * and runs the career-mode tutorial on level 0. Start caches PreviewingLevels from "Manager" and
 * TapControl from "Player", and hides the "Throttle" object on level 1. When the bar passes 0.8,
 * OnValueChanged hides the fly hints once, then swaps the throttle controls for the joystick a
 * second later.
 */
using UnityEngine;

public class PlayerControlHandler : MonoBehaviour {
	
	private TapControl tapObj;
	public UnityEngine.UI.Scrollbar FlyBar;
	private PreviewingLevels previewingLevels;
	private bool justOnce;

	// Use this for initialization
	void Start()
	{
		justOnce = true;
		previewingLevels = GameObject.FindWithTag ("Manager").GetComponent<PreviewingLevels>();
		tapObj = GameObject.FindWithTag("Player").GetComponent<TapControl>();

		if (UserPrefs.currentLevel == 1) {
			GameObject throttle = GameObject.Find ("Throttle");
			// The alpha is cleared before the object is deactivated.
			throttle.GetComponent<CanvasGroup>().alpha = 0f;
			throttle.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// This pair writes AnyButtonPress on the TapControl found in Start, so neither method may run
	/// before Start.
	/// </summary>
	public void AnyButtonPressFalse()
	{
		tapObj.AnyButtonPress=false;
	}
	public void AnyButtonPressTrue()
	{
		tapObj.AnyButtonPress=true;
	}

	public void OnValueChanged ()
	{
			
		// Example: level 0, career mode, bar at 0.85 fires this branch. Setting justOnce to false
		// stops it from firing again for this handler.
		if (UserPrefs.currentLevel == 0 && FlyBar.value > 0.8f && justOnce && Variables.currentModeType == Variables.ModeType.CAREERMODE) {
			justOnce = false;
			previewingLevels.FlyPopup.SetActive(false);			
			previewingLevels.PointingFinger.GetComponent<UnityEngine.UI.Image>().enabled = false;
			// The method is invoked by name string, so renaming ShowJoystickPopUpNow stops this
			// call from working.
			Invoke("ShowJoystickPopUpNow", 1);
		}

		if (UserPrefs.currentLevel == 1 && FlyBar.value < 0.3f && justOnce && Variables.currentModeType == Variables.ModeType.CAREERMODE) {
		}
	}

	/// <summary>
	/// Does the same as ShowJoystickPopUpNow, but without the popup or the analytics event.
	/// </summary>
	void ShowJoystickNow ()
	{
		tapObj.AnyButtonPress = false;
		FlyBar.value = 0.5f;
		previewingLevels.controlsCanvas.SetActive (false);
		previewingLevels.joystickBackground.enabled = true;
		previewingLevels.joystickCursor.enabled = true;
		previewingLevels.Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = true;
		
	}

	void ShowJoystickPopUpNow ()
	{
		// The event name uses currentLevel + 1, so level 0 logs "Tutorial:Throttle 1".
		GAManager.Instance.LogDesignEvent ("Tutorial:Throttle " + (UserPrefs.currentLevel+1));
		tapObj.AnyButtonPress = false;
		// If OnValueChanged is bound to the bar, this reset calls it again. justOnce is already
		// false, so the tutorial step does not repeat.
		FlyBar.value = 0.5f;
		previewingLevels.controlsCanvas.SetActive (false);
		previewingLevels.JoystickPopup.SetActive (true);
		previewingLevels.joystickBackground.enabled = true;
		previewingLevels.joystickCursor.enabled = true;
		previewingLevels.Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = true;
		
	}
}
