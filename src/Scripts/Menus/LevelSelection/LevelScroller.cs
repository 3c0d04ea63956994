using UnityEngine;

public class LevelScroller : MonoBehaviour {

	[SerializeField]
	RectTransform levelContainer;

	void Awake()
	{  
	   UserPrefs.Load();

		int currnetLevel=UserPrefs.currentLevel;
		if(currnetLevel>=0 && currnetLevel<5)
		{
			levelContainer.localPosition=new Vector3(1353,97,23);
		}
		else if(currnetLevel>=5 && currnetLevel<10)
		{
			levelContainer.localPosition=new Vector3(326,97,23);
		}else if(currnetLevel>=10 && currnetLevel<15)
		{
			levelContainer.localPosition=new Vector3(-726,97,23);
		}
		else if(currnetLevel>=15)
		{
			levelContainer.localPosition=new Vector3(-1353,97,23);
		}
	}



}
