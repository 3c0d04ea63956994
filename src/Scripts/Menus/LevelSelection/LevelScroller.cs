/*
 * On Awake, loads saved prefs and moves the level container to one of four preset positions by
 * current level band (0–4, 5–9, 10–14, 15+). A negative level leaves it unmoved.
 */
using UnityEngine;

public class LevelScroller : MonoBehaviour {

	[SerializeField]
	RectTransform levelContainer;

	void Awake()
	{  
	   UserPrefs.Load();

		int currentLevel=UserPrefs.currentLevel;
		if(currentLevel>=0 && currentLevel<5)
		{
			levelContainer.localPosition=new Vector3(1353,97,23);
		}
		else if(currentLevel>=5 && currentLevel<10)
		{
			levelContainer.localPosition=new Vector3(326,97,23);
		}else if(currentLevel>=10 && currentLevel<15)
		{
			levelContainer.localPosition=new Vector3(-726,97,23);
		}
		else if(currentLevel>=15)
		{
			levelContainer.localPosition=new Vector3(-1353,97,23);
		}
	}



}
