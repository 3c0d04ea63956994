using UnityEngine;

public class PunchAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {

		iTween.ShakeScale(gameObject,iTween.Hash("y",-5f, "time",1));
     }
}
