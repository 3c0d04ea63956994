/*
 * Sets the background loading thread priority to low when the object starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	AsyncOperation async;
	IEnumerator Start()
	{
		Application.backgroundLoadingPriority=ThreadPriority.Low;
			
		yield return async;
	}
}
