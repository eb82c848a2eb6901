using Store;

/// <summary>
/// The app's way to the store and its pages.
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
		AppStore.OpenRatePage(App.app.sage.deployment.bundleIdentifier);
	}

	public static void ShowMoreApps()
	{
		AppStore.OpenMoreAppsPage(App.app.sage.deployment.bundleIdentifier);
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
