using UnityEngine;

// The rewarded video; once watched, the reward of the button that asked for it (Variables.is...Source).
public static class UnityAdsHelper
{
	public static void ShowAd (string zone)
	{
		if (!Ads.AdService.IsRewardedVideoReady (zone)) return;
		Ads.AdService.ShowRewardedVideo (zone, watched => {
			if (!watched) return;
			RewardManager reward = SingletonForScripts<RewardManager>.Instance;
			if (Variables.isFreeModeBtnSource) reward.unlockFreeMode ();
			else if (Variables.isFreeCoinsBtnSource) reward.awardCoins ();
			else if (Variables.isLevelUnlockBtnFreeSource) reward.AdBasedUnlockLevel ();
		});
	}
}
