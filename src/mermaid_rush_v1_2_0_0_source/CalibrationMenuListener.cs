/*
 * On the first click, stores the device's current sideways tilt as the player's accelerometer
 * reference, then counts down on screen before the menu removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CalibrationMenuListener : MonoBehaviour {
	public Text calibrationText;
	private bool clicked;
	int count=3;
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onCalibrationBarClick(){
		if (!clicked) 
		{
			clicked = true;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ().accelerometerRefrenceVal = Input.acceleration.x;
			// The clicked flag ensures that later clicks are ignored, so calibration and the
			// countdown run only once.
			StartCoroutine (CountDown (1f));
		}
	}
	IEnumerator CountDown(float delay)
	{
		//Count down starts here.
		while (count > 0) 
		{
			calibrationText.text=count.ToString ();
			// With count at 3 and a one-second delay, the text shows 3, 2 and 1 a second apart
			// before the object is destroyed.
			count--;
			yield return new WaitForSeconds (delay);			
		}
		Destroy(gameObject);
		yield return null;
	}
}
