/*
 * Drives the coin shop with Do taps and reads back labels, toasts, printed output and saved coins.
 * Each test starts from StartAndCloseDailyCoin, which leaves 1030 coins, so every coin check is
 * that base plus what the step adds. Purchases that succeed are sent straight to the shop
 * manager's consume event, which ShopManager finds by path.
 */
using System;
using Prime31;
using Xunit;

/// <summary>The coin shop: packs through the billing stand-in, Tapjoy currency, consumed purchases.</summary>
public class ShopTests : GameTest
{
	private const string Shop = "/UI Root/Camera/CoinShopDialogBox/";

	/// <summary>
	/// Shop ends in '/' so child paths can be appended to it. The slash is trimmed to find the
	/// dialog object itself, and the lookup runs again on every access.
	/// </summary>
	private static MyCoinShopScreenManager ShopManager
	{
		get { return UnityEngine.GameObject.Find(Shop.TrimEnd('/')).GetComponent<MyCoinShopScreenManager>(); }
	}

	[Fact]
	public void TheShopShowsFivePacksAndAPackButtonBuysNothing()
	{
		StartAndCloseDailyCoin();
		Do("tap CoinShopButton");
		string[] amounts = { "1000", "2500", "7500", "20000", "50000" };
		string[] prices = { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" };
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(amounts[i], Label(Shop + "CoinPack" + (i + 1) + "Button/CoinAmount"));
			Assert.Equal(prices[i], Label(Shop + "CoinPack" + (i + 1) + "Button/Price"));
		}
		// Read and dropped here so that the next Printed() holds only what the pack tap prints.
		Printed();
		Do("tap CoinPack2Button");
		Assert.Contains("Google billing: coinpack2 not paid", Printed());
		Assert.Equal(1030, Coins);
		Assert.Equal(0, MyPlayerPrefsManager.loadAdFree());

		Environment.SetEnvironmentVariable("GAME_INTERNET", "NotReachable");
		Do("tap CoinPack1Button");
		Assert.Equal("The purchase could not be completed.", Toast());
		Do("tap CoinPack5Button");
		Assert.Equal("Check your internet connection.", Toast());
		Do("tap ShopCloseButton");
		Assert.False(IsOpen("CoinShopDialogBox"));

		// Reopens the shop from the top bar on the category screen, after closing the help dialog
		// that the first visit shows.
		Do("tap StartButton", "tap HelpCloseButton", "tap TopBarCoinShopButton");
		Assert.True(IsOpen("CoinShopDialogBox"));
	}

	[Fact]
	public void OpeningTheShopMovesTheTapjoyBalanceIntoCoinsOnce()
	{
		StartAndCloseDailyCoin();
		TapjoyUnity.Tapjoy.Balance = 50;
		Do("tap StartButton", "tap HelpCloseButton", "tap TopBarCoinShopButton");
		Assert.Equal(1080, Coins);
		Assert.Equal("1080", Label("/UI Root/Camera/TopBar/CoinLabel"));
		Assert.Equal(0, TapjoyUnity.Tapjoy.Balance);
		// The balance is now 0, so closing and reopening the shop adds nothing and coins stay at
		// 1080.
		Do("tap ShopCloseButton", "tap TopBarCoinShopButton");
		Assert.Equal(1080, Coins);
	}

	[Fact]
	public void AConsumedPackAddsItsCoinsAndPacksTwoToFiveMakeTheGameAdFree()
	{
		StartAndCloseDailyCoin();
		Do("tap CoinShopButton");
		ShopManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = "coinpack1" });
		Do("wait 0");
		Assert.Equal(2030, Coins);
		Assert.Equal(0, MyPlayerPrefsManager.loadAdFree());
		Assert.Equal("Purchase complete! You got 1000 coins.", Toast());

		ShopManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = "coinpack3" });
		Do("wait 0");
		// 2030 + 7500 = 9530. Pack 3 sets ad-free to 1, so its toast also asks for a restart.
		Assert.Equal(9530, Coins);
		Assert.Equal(1, MyPlayerPrefsManager.loadAdFree());
		Assert.Equal("Purchase complete! You got 7500 coins.\nRestart the game to remove ads.", Toast());

		ShopManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = "coinpack2" });
		Do("wait 0");
		// 9530 + 2500 = 12030. Ad-free is already 1, and this toast has no restart line.
		Assert.Equal(12030, Coins);
		Assert.Equal("Purchase complete! You got 2500 coins.", Toast());
	}
}
