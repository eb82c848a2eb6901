// Stand-in for the ad network's banner: it keeps the banner's state in memory and shows nothing.
namespace Store
{
	public static class AdNetwork
	{
		public static bool Enabled { get; private set; } = true;
		public static bool BannerVisible { get; private set; }
		public static int BannersLoaded { get; private set; }

		public static void Disable()
		{
			Enabled = false;
			BannerVisible = false;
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
			BannerVisible = Enabled;
		}

		public static void HideBanner()
		{
			BannerVisible = false;
		}
	}
}
