// Stand-in for the app store: in-app purchases and the store's rate and more-apps pages. It answers unpaid
// and prints what the store would show.
using UnityEngine;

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
			Debug.Log("store: buy " + productId + (paid ? ": paid" : ": not paid"));
			return paid;
		}

		public static void OpenRatePage(string appId)
		{
			Debug.Log("would open market://details?id=" + appId);
		}

		public static void OpenMoreAppsPage(string appId)
		{
			Debug.Log("would open market://search?q=" + appId);
		}
	}
}
