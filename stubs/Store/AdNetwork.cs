// Stand-in for the ad network's banner: it keeps the banner's state in memory and prints when it shows or hides.
using UnityEngine;

namespace Store
{
	public static class AdNetwork
	{
		public static bool Enabled { get; private set; } = true;
		public static bool BannerVisible { get; private set; }
		public static int BannersLoaded { get; private set; }

		/// <summary>
		/// The network starts with the program: ads on, the banner shown.
		/// </summary>
		public static void Start()
		{
			Enabled = true;
			BannerVisible = false;
			BannersLoaded = 0;
			SetVisible(Enabled);
		}

		public static void Disable()
		{
			Enabled = false;
			SetVisible(false);
		}

		public static void LoadBanner()
		{
			if (Enabled)
			{
				BannersLoaded++;
			}
		}

		public static void ShowBanner()
		{
			SetVisible(Enabled);
		}

		public static void HideBanner()
		{
			SetVisible(false);
		}

		private static void SetVisible(bool visible)
		{
			if (visible != BannerVisible)
			{
				Debug.Log(visible ? "ad: banner shown" : "ad: banner hidden");
			}
			BannerVisible = visible;
		}
	}
}
