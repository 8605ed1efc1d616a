using System;
using System.Globalization;
using Xunit;

/// <summary>Banners, interstitials every 70 screens, rewarded videos, ad-free, and the fall-backs.</summary>
public class AdTests : GameTest
{
	/// <summary>From 68 screens shown, the category screen and its top bar make 70.</summary>
	private void ShowSeventyScreens()
	{
		MyPlayerPrefsManager.saveCountForInterstitial(68);
		Do("tap StartButton");
		if (IsOpen("HelpDialogBox")) Do("tap HelpCloseButton");
	}

	private void PlayVideo()
	{
		Do("tap VideoButton");
	}

	[Fact]
	public void ABannerAtStartAndAnInterstitialOnceSeventyScreensWereShown()
	{
		StartAndCloseDailyCoin();
		Assert.Contains("Flurry ad shown: " + MyGameConstants.FLURRY_ID_BANNER + " (BannerBottom)", Printed());
		ShowSeventyScreens();
		Assert.Equal(70, MyPlayerPrefsManager.loadCountForInterstitial());
		// Reaching 70 shows nothing yet. The next screen change, the back below, shows the
		// interstitial and leaves the counter at 1.
		Assert.DoesNotContain("Interstitial", Printed());
		Do("back");
		Assert.Contains("Flurry ad shown: " + MyGameConstants.FLURRY_ID_INTERSTITIAL + " (FullScreen)", Printed());
		Assert.Equal(1, MyPlayerPrefsManager.loadCountForInterstitial());
	}

	[Fact]
	public void VideosPayTwentyCoinsGoRoundTheNetworksAndStopAtSevenADay()
	{
		StartAndCloseDailyCoin();
		Do("tap StartButton", "tap HelpCloseButton", "tap TopBarCoinShopButton");
		Printed();
		// For i = 0 to 6, i % 4 picks AdColony, Flurry, AppLovin, Tapjoy, AdColony, Flurry,
		// AppLovin. Each video adds 20 to 1030, reaching 1030 + 7 × 20 = 1170.
		string[] shown = { "AdColony video shown", "Flurry ad shown: " + MyGameConstants.FLURRY_ID_VIDEO + " (FullScreen)", "AppLovin rewarded video shown", "Tapjoy content shown: VideoPlacement" };
		for (int i = 0; i < 7; i++)
		{
			PlayVideo();
			Assert.Equal("Please wait while the video loads.", Toast());
			Assert.Contains(shown[i % 4], Printed());
			Assert.Equal(1030 + 20 * (i + 1), Coins);
		}
		Assert.Equal("1170", Label("/UI Root/Camera/TopBar/CoinLabel"));
		PlayVideo();
		Assert.Equal("No videos available now. Try again tomorrow.", Toast());
		Assert.Equal(1170, Coins);

		// Moving the last video time back a day lifts the limit of seven, so one more video pays
		// 1170 + 20 = 1190.
		MyPlayerPrefsManager.saveLastVideoDateTime(DateTime.Now.AddDays(-1).ToString("MM-dd-yy hh:mm:ss", CultureInfo.InvariantCulture));
		PlayVideo();
		Assert.Equal(1190, Coins);
	}

	[Fact]
	public void AFlurryVideoClosedBeforeItsEndPaysNothing()
	{
		StartAndCloseDailyCoin();
		Do("tap CoinShopButton");
		PlayVideo();
		Assert.Equal(1050, Coins);
		Prime31.FlurryAds.ClosedBeforeTheEnd = true;
		Printed();
		// After one AdColony video the turn is Flurry's, so this video closes early: it is shown,
		// but the balance stays 1050.
		PlayVideo();
		Assert.Contains("Flurry ad shown: " + MyGameConstants.FLURRY_ID_VIDEO + " (FullScreen)", Printed());
		Assert.Equal(1050, Coins);
	}

	[Fact]
	public void AdFreeShowsNoBannerAndNoInterstitialAfterARestart()
	{
		Start();
		MyPlayerPrefsManager.saveAdFree(1);
		Printed();
		// The ad-free flag is saved after the first start, so the restart shows it is read at
		// launch. The counter still restarts at 1 although no ad appears.
		Start();
		ShowSeventyScreens();
		Do("back");
		Assert.DoesNotContain("Flurry ad shown", Printed());
		Assert.DoesNotContain("InMobi", Printed());
		Assert.Equal(1, MyPlayerPrefsManager.loadCountForInterstitial());
	}

	[Fact]
	public void AFailingNetworkPassesBannerInterstitialAndVideoToTheNextOne()
	{
		Prime31.FlurryAds.Fails = true;
		AdColony.Fails = true;
		StartAndCloseDailyCoin();
		Assert.Contains("InMobi banner shown", Printed());
		ShowSeventyScreens();
		Do("back");
		Assert.Contains("InMobi interstitial shown", Printed());

		Do("tap CoinShopButton");
		// This is AdColony's turn; with AdColony and Flurry failing, the video ends at AppLovin
		// and still pays 20.
		PlayVideo();
		Assert.Contains("AppLovin rewarded video shown", Printed());
		Assert.Equal(1050, Coins);
	}

	[Fact]
	public void TriesStopAtTheirBoundWhenEveryNetworkFails()
	{
		Prime31.FlurryAds.Fails = true;
		InMobiAndroid.Fails = true;
		TapjoyUnity.Tapjoy.Fails = true;
		AppLovin.Fails = true;
		AdColony.Fails = true;
		StartAndCloseDailyCoin();
		ShowSeventyScreens();
		Do("back", "tap CoinShopButton");
		PlayVideo();
		Assert.DoesNotContain(" shown", Printed());
		Assert.Equal("No videos available now. Try again tomorrow.", Toast());
		Assert.Equal(1030, Coins);
		// Nothing left pending shows the retries stopped instead of queuing more.
		Assert.False(UnityEngine.Player.Pending);
	}
}
