// Stand-in for the game's services (GameAnalytics, ads, in-app billing, Twitter): no network; each call is logged to Host.Log.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent (string eventName) { Host.Log.Add ("analytics: " + eventName); }
	}
}

namespace Ads
{
	public static class AdService
	{
		public static void ShowInterstitial (string zone) { Host.Log.Add ("ad: interstitial " + zone); }
		public static bool IsRewardedVideoReady (string zone) { return true; }
		// The player watches the whole video.
		public static void ShowRewardedVideo (string zone, System.Action<bool> finished)
		{
			Host.Log.Add ("ad: rewarded video " + zone + " watched");
			if (finished != null) finished (true);
		}
	}
}

namespace Billing
{
	public static class BillingService
	{
		// Only a test's own code sets this; the store otherwise answers that nothing was paid.
		public static bool answersPaid;
		public static void Purchase (string productId, System.Action<string, bool> result)
		{
			bool paid = answersPaid;
			Host.Log.Add ("billing: purchase " + productId + (paid ? " paid" : " unpaid"));
			if (result != null) result (productId, paid);
		}
		public static bool HasPurchasesToRestore () { return false; }
	}
}

namespace Twitter
{
	public static class TwitterService
	{
		static bool loggedIn;
		public static bool IsLoggedIn () { return loggedIn; }
		public static void Login (System.Action<bool> done)
		{
			loggedIn = true;
			Host.Log.Add ("twitter: logged in");
			if (done != null) done (true);
		}
	}
}
