using UnityEngine;
using GameAnalyticsSDK;

// Hands the game's design events to GameAnalytics.
public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent (string eventName)
	{
		GameAnalytics.NewDesignEvent (eventName);
	}
}
