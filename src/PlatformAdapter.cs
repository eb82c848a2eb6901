using Store;
using UnityEngine;

/// <summary>
/// The app's way to the store. The rate and more-apps pages are only logged here.
/// </summary>
public class PlatformAdapter
{
	public static string FULL_VERSION = "fullVersion";

	public static bool AdsAreRemoved()
	{
		return AppStore.Owns(App.app.GetAndroidRemoveAdsProductId());
	}

	public static void ShowRatePage()
	{
		Debug.Log("would open " + AppStore.RatePage(App.app.sage.deployment.bundleIdentifier));
	}

	public static void ShowMoreApps()
	{
		Debug.Log("would open " + AppStore.MoreAppsPage(App.app.sage.deployment.bundleIdentifier));
	}

	/// <summary>
	/// The full version is given only for a purchase the store reports as made.
	/// </summary>
	public static void PurchaseProduct(string productId)
	{
		if (AppStore.Purchase(productId))
		{
			App.app.OnPurchaseFullVersion();
		}
	}
}
