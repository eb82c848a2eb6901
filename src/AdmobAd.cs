/*
 * One shared instance hands each banner call straight to AdNetwork and keeps no state of its own.
 */
using Store;

/// <summary>
/// The banner ad, through the ad network.
/// </summary>
public class AdmobAd
{
	private static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public bool IsAdEnabled()
	{
		return AdNetwork.Enabled;
	}

	public void DisableAd()
	{
		AdNetwork.Disable();
	}

	public void RefreshBannerAd()
	{
		AdNetwork.LoadBanner();
	}

	public void ShowBannerAd()
	{
		AdNetwork.ShowBanner();
	}

	public void HideBannerAd()
	{
		AdNetwork.HideBanner();
	}
}
