// Stand-in for the app store: in-app purchases and the store's rate and more-apps pages. It answers unpaid.
namespace Store
{
	public static class AppStore
	{
		private static bool paid;

		/// <summary>
		/// Only a test may make the store report its products paid.
		/// </summary>
		public static void SetPaidForTest(bool value)
		{
			paid = value;
		}

		public static bool Owns(string productId)
		{
			return paid;
		}

		/// <summary>
		/// Returns whether the purchase went through.
		/// </summary>
		public static bool Purchase(string productId)
		{
			return paid;
		}

		public static string RatePage(string appId)
		{
			return "market://details?id=" + appId;
		}

		public static string MoreAppsPage(string appId)
		{
			return "market://search?q=" + appId;
		}
	}
}
