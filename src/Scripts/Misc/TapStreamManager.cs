using UnityEngine;

public class TapStreamManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
	}
	void Start () {

		if(!UserPrefs.isAmazonBuild)
		{
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
