using UnityEngine;

/// <summary>
/// Shows interstitials and the banner on one ad network at a time and moves to the next network
/// when one fails. Nothing is shown while the player has bought the ad-free pack.
/// </summary>
public class MyAdNetworkSelectManager : MonoBehaviour
{
	public MyFlurryManager 				FlurryManager;
	public MyInmobiManagerBanner 		InmobiManagerBanner;
	public MyInmobiManagerInterstitial 	InmobiManagerInterstitial;
	public MyTapjoyManager 				TapjoyManager;
	public MyAppLovinManager 			AppLovinManager;

	private MyAdNetworkEnum 			interstitialNetworkToUse = MyAdNetworkEnum.Flurry;
	private MyAdNetworkEnum 			bannerNetworkToUse = MyAdNetworkEnum.Flurry;

	int countInterstitialTryNumber = 0;
	int countBannerTryNumber = 0;

	void Start ()
	{
		showBannerOnNetwork();
	}

	#region interstitial
	public void ShowInterstitial ()
	{
		countInterstitialTryNumber = 0;

		showInterstitialOnNetwork();
	}

	public void ShowInterstitial_TryAnother ()
	{
		// Each of the four networks is tried once per ShowInterstitial; after that the counter
		// resets and no interstitial is shown this time.
		if (countInterstitialTryNumber > 2)
		{
			countInterstitialTryNumber = 0;
			return;
		}

		countInterstitialTryNumber ++;

		// Order: Flurry, Inmobi, Tapjoy, AppLovin, then around.
		switch (interstitialNetworkToUse)
		{
			case MyAdNetworkEnum.Flurry:
				interstitialNetworkToUse = MyAdNetworkEnum.Inmobi;
				break;

			case MyAdNetworkEnum.Inmobi:
				interstitialNetworkToUse = MyAdNetworkEnum.Tapjoy;
				break;

			case MyAdNetworkEnum.Tapjoy:
				interstitialNetworkToUse = MyAdNetworkEnum.AppLovin;
				break;

			default:
				interstitialNetworkToUse = MyAdNetworkEnum.Flurry;
				break;
		}

		showInterstitialOnNetwork();
	}

	private void showInterstitialOnNetwork ()
	{
		if (MyPlayerPrefsManager.loadAdFree() == 1)
		{
			return;
		}

		switch (interstitialNetworkToUse)
		{
			case MyAdNetworkEnum.Inmobi:
				InmobiManagerInterstitial.ShowInterstitial();
				break;

			case MyAdNetworkEnum.Tapjoy:
				TapjoyManager.ShowInterstitial();
				break;

			case MyAdNetworkEnum.AppLovin:
				AppLovinManager.ShowInterstitial();
				break;

			default:
				FlurryManager.ShowInterstitial();
				break;
		}
	}
	#endregion

	#region banner
	public void ShowBanner_TryAnother ()
	{
		// The other banner network is tried once; if it fails too the counter resets and no banner
		// is shown.
		if (countBannerTryNumber > 0)
		{
			countBannerTryNumber = 0;
			return;
		}

		countBannerTryNumber ++;

		switch (bannerNetworkToUse)
		{
			case MyAdNetworkEnum.Flurry:
				bannerNetworkToUse = MyAdNetworkEnum.Inmobi;
				break;

			default:
				bannerNetworkToUse = MyAdNetworkEnum.Flurry;
				break;
		}

		showBannerOnNetwork();
	}

	private void showBannerOnNetwork ()
	{
		if (MyPlayerPrefsManager.loadAdFree() == 1)
		{
			return;
		}

		switch (bannerNetworkToUse)
		{
			case MyAdNetworkEnum.Inmobi:
				InmobiManagerBanner.ShowBanner(MyBannerSizeEnum.Banner_320x50);
				break;

			default:
				FlurryManager.ShowBanner(MyBannerSizeEnum.Banner_320x50);
				break;
		}
	}
	#endregion
}
