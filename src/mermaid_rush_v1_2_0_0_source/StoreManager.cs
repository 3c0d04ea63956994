using UnityEngine;
using System.Text.RegularExpressions;

// In-app purchases through the billing service; a paid package adds the coins and gems its id names.
public class StoreManager : SingletonForScripts<StoreManager> {

	public bool hasPurchaseToRestore { get { return Billing.BillingService.HasPurchasesToRestore (); } }

	public void Purchase (string productId, System.Action<string, bool> result)
	{
		Billing.BillingService.Purchase (productId, (id, paid) => {
			if (paid) {
				UserPrefs.totalCoins += Amount (id, "coins");
				UserPrefs.totalGems += Amount (id, "gems");
				UserPrefs.Save ();
			}
			result (id, paid);
		});
	}

	int Amount (string productId, string currency)
	{
		Match match = Regex.Match (productId, currency + "([0-9]+)");
		return match.Success ? int.Parse (match.Groups [1].Value) : 0;
	}
}
