using UnityEngine;
using UnityEngine.UI;

public class FakeSplashMainMenu : MonoBehaviour {


	// Use this for initialization
	void Start () {
		Invoke("FadeIt",0.3f);
	}


	void FadeIt()
	{
		GetComponent<Image>().CrossFadeAlpha(0.0f,1.0f,true);
		Invoke("DisbaleIt",1.01f);
	}
	
	void DisbaleIt()
	{
		gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
