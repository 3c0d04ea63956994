using UnityEngine;

// Interstitial ads (none once ads are removed): one on pause, and a MoPub one at a level's end once it was requested.
public class AdsManager : SingeltonBase<AdsManager> {

	bool isMopubAdRequested;

	public void DisplayAd ()
	{
		ShowInterstitial ("pause");
	}

	public void RequestForMopubAd ()
	{
		isMopubAdRequested = true;
	}

	public void ShowMopubAdOnLevelEnd ()
	{
		if (!isMopubAdRequested) return;
		isMopubAdRequested = false;
		ShowInterstitial ("mopub");
	}

	void ShowInterstitial (string zone)
	{
		if (!UserPrefs.isIgnoreAds) Ads.AdService.ShowInterstitial (zone);
	}
}
