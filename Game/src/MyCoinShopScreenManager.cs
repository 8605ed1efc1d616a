/*
 * Runs the coin shop. Awake wires the buttons, fills the labels with the constant coin amounts and
 * default prices, and subscribes to Google billing events. OnEnable initializes billing, queries
 * the five products and connects Tapjoy. A pack button consumes and then purchases its product. A
 * successful purchase is consumed, and a successful consume credits coins, shows a toast and may
 * set the ad-free flag. The inventory query replaces the default prices with store prices and
 * consumes any owned purchases, which also routes them through crediting.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class MyCoinShopScreenManager : MonoBehaviour
{
	public GameObject CloseButton;
	public GameObject CoinPack1Button;
	public GameObject CoinPack2Button;
	public GameObject CoinPack3Button;
	public GameObject CoinPack4Button;
	public GameObject CoinPack5Button;
	public GameObject AdColonyButton;

	public UILabel TopBarCoinLabel;
	public UILabel CoinPack1_CoinAmountLabel;
	public UILabel CoinPack1_PriceLabel;
	public UILabel CoinPack2_CoinAmountLabel;
	public UILabel CoinPack2_PriceLabel;
	public UILabel CoinPack3_CoinAmountLabel;
	public UILabel CoinPack3_PriceLabel;
	public UILabel CoinPack4_CoinAmountLabel;
	public UILabel CoinPack4_PriceLabel;
	public UILabel CoinPack5_CoinAmountLabel;
	public UILabel CoinPack5_PriceLabel;
	
	/// <summary>
	/// The same video manager is triggered by the AdColony button to show a rewarded video.
	/// </summary>
	public MyVideoAdManager VideoAdManager;
	public MyTapjoyManager TapjoyManager;
	
	#region MonoBehaviour functions

	void Awake()
	{
		UIEventListener.Get(CoinPack1Button).onClick = CoinPack1ButtonOnClick;
		UIEventListener.Get(CoinPack2Button).onClick = CoinPack2ButtonOnClick;
		UIEventListener.Get(CoinPack3Button).onClick = CoinPack3ButtonOnClick;
		UIEventListener.Get(CoinPack4Button).onClick = CoinPack4ButtonOnClick;
		UIEventListener.Get(CoinPack5Button).onClick = CoinPack5ButtonOnClick;
		UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
		UIEventListener.Get(AdColonyButton).onClick = AdColonyButtonOnClick;
		
		CoinPack1_CoinAmountLabel.text = MyGameConstants.COIN_PACK1_COIN_AMOUNT.ToString();
		CoinPack2_CoinAmountLabel.text = MyGameConstants.COIN_PACK2_COIN_AMOUNT.ToString();
		CoinPack3_CoinAmountLabel.text = MyGameConstants.COIN_PACK3_COIN_AMOUNT.ToString();
		CoinPack4_CoinAmountLabel.text = MyGameConstants.COIN_PACK4_COIN_AMOUNT.ToString();
		CoinPack5_CoinAmountLabel.text = MyGameConstants.COIN_PACK5_COIN_AMOUNT.ToString();
		
		// The default prices stay visible until queryInventorySucceededEvent replaces them, and
		// they remain if the query never succeeds.
		CoinPack1_PriceLabel.text = MyGameConstants.COIN_PACK1_DEFAULT_PRICE;
		CoinPack2_PriceLabel.text = MyGameConstants.COIN_PACK2_DEFAULT_PRICE;
		CoinPack3_PriceLabel.text = MyGameConstants.COIN_PACK3_DEFAULT_PRICE;
		CoinPack4_PriceLabel.text = MyGameConstants.COIN_PACK4_DEFAULT_PRICE;
		CoinPack5_PriceLabel.text = MyGameConstants.COIN_PACK5_DEFAULT_PRICE;
		
		// These subscriptions are made in Awake rather than OnEnable, so reopening the shop does
		// not add duplicate handlers.
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;

	}

	void OnEnable()
	{
		// Initialization runs on every enable, before the inventory query that needs it.
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
		
		// These product ids must match the switch cases in both handlers. An id that does not
		// match keeps its default price and credits 0 coins.
		string[] productsToQuery  = {"coinpack1","coinpack2","coinpack3","coinpack4","coinpack5"};
		GoogleIAB.queryInventory(productsToQuery);
		
		//tapjoy
		TapjoyManager.TapjoyConnect();
		TapjoyManager.TapjoyReceiveEarnedMoney();
	}
	#endregion

	#region IAB events handlers

	/// <summary>
	/// Prices are the store's own formatted strings. Items with ids not listed in the switch are
	/// ignored.
	/// </summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> availableItem)
	{
		for(int i = 0; i < availableItem.Count; i++)
		{
			switch(availableItem[i].productId)
			{
			case "coinpack1":
				CoinPack1_PriceLabel.text = availableItem[i].price;
				break;
				
			case "coinpack2":
				CoinPack2_PriceLabel.text = availableItem[i].price;
				break;
				
			case "coinpack3":
				CoinPack3_PriceLabel.text = availableItem[i].price;
				break;
				
			case "coinpack4":
				CoinPack4_PriceLabel.text = availableItem[i].price;
				break;
				
			case "coinpack5":
				CoinPack5_PriceLabel.text = availableItem[i].price;
				break;	
			}
		}
		
		
		// Every purchase the query reports as owned is consumed, so its coins are credited through
		// consumePurchaseSucceededEvent.
		for(int i = 0; i < purchases.Count; i++)
		{
			GoogleIAB.consumeProduct(purchases[i].productId);
			
		}
	}

	/// <summary>
	/// Coins are not credited here; crediting waits for the consume to succeed.
	/// </summary>
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	public void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		
		// An unrecognized product id leaves both values at 0: no coins are added, the plain toast
		// is shown, and the ad-free flag is unchanged.
		int coinAmount = 0;
		int AdFreeReward = 0;
		
		switch(purchase.productId)
		{
		case "coinpack1":
			AdFreeReward = 0;
			coinAmount = MyGameConstants.COIN_PACK1_COIN_AMOUNT;
			break;
			
		case "coinpack2":
			AdFreeReward = 1;
			coinAmount = MyGameConstants.COIN_PACK2_COIN_AMOUNT;
			break;
			
		case "coinpack3":
			AdFreeReward = 1;
			coinAmount = MyGameConstants.COIN_PACK3_COIN_AMOUNT;
			break;
			
		case "coinpack4":
			AdFreeReward = 1;
			coinAmount = MyGameConstants.COIN_PACK4_COIN_AMOUNT;
			break;
			
		case "coinpack5":
			AdFreeReward = 1;
			coinAmount = MyGameConstants.COIN_PACK5_COIN_AMOUNT;
			break;	
		}
		
		// Coins are saved to preferences first. The label check below affects only the display,
		// not the stored total.
		MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + coinAmount);
		if(TopBarCoinLabel != null)
		{
			if(TopBarCoinLabel.enabled)
			{
				TopBarCoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
			}
		}
		
		// The flag is read before it is saved below, so the restart hint appears only on the first
		// ad-free-granting pack. For example, the first coinpack3 purchase shows the hint and
		// later ones do not. coinpack1 never grants the flag.
		int AdFreeiapRewarded = MyPlayerPrefsManager.loadAdFree();
		if(AdFreeiapRewarded == 0  && AdFreeReward == 1)
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(string.Format(Localization.Get("SuccessIAP"),coinAmount) + "\n" + Localization.Get("RestartToHideAd"));
		}
		else
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(string.Format(Localization.Get("SuccessIAP"),coinAmount));
		}
		
		if(AdFreeReward == 1)
		{
			MyPlayerPrefsManager.saveAdFree(1);
		}
		
	}

	#endregion
	
	#region button functions
	private void CoinPack1ButtonOnClick(GameObject GO_received)
	{
		
		

		// Exceptions from the object lookups or billing calls are logged instead of escaping the
		// click handler.
		try
		{
			GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
			if(IsThereInternetConnection())
			{
				// The product is consumed before purchasing, so an earlier unconsumed copy does
				// not block buying the same pack again.
				GoogleIAB.consumeProduct("coinpack1");
				GoogleIAB.purchaseProduct("coinpack1");
			}
			else
			{
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("ErrorInIAP"));	
			}
		}
		catch(Exception ex)
		{
			Debug.Log("MyException" + ex.Message);
		}
		
	}
	
	private void CoinPack2ButtonOnClick(GameObject GO_received)
	{
		try
		{
			GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
			if(IsThereInternetConnection())
			{
				GoogleIAB.consumeProduct("coinpack2");
				GoogleIAB.purchaseProduct("coinpack2");
			}
			else
			{
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("VerifyInternet"));	
			}
		}
		catch(Exception ex)
		{
			Debug.Log("MyException" + ex.Message);
		}
		
	}
	
	private void CoinPack3ButtonOnClick(GameObject GO_received)
	{
		try
		{
			GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
			if(IsThereInternetConnection())
			{
				GoogleIAB.consumeProduct("coinpack3");
				GoogleIAB.purchaseProduct("coinpack3");
			}
			else
			{
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("VerifyInternet"));	
			}
		}
		catch(Exception ex)
		{
			Debug.Log("MyException" + ex.Message);
		}
		
	}

	private void CoinPack4ButtonOnClick(GameObject GO_received)
	{
		try
		{
			GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
			if(IsThereInternetConnection())
			{
				GoogleIAB.consumeProduct("coinpack4");
				GoogleIAB.purchaseProduct("coinpack4");
			}
			else
			{
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("VerifyInternet"));	
			}
		}
		catch(Exception ex)
		{
			Debug.Log("MyException" + ex.Message);
		}
		
	}
	
	private void CoinPack5ButtonOnClick(GameObject GO_received)
	{
		try
		{
			GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
			if(IsThereInternetConnection())
			{
				GoogleIAB.consumeProduct("coinpack5");
				GoogleIAB.purchaseProduct("coinpack5");
			}
			else
			{
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("VerifyInternet"));	
			}
		}
		catch(Exception ex)
		{
			Debug.Log("MyException" + ex.Message);
		}
		
	}
	
	private void AdColonyButtonOnClick(GameObject GO_received)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		if(IsThereInternetConnection())
		{
			// The loading toast is shown before ShowVideo is called, so the message appears while
			// the video loads.
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("WaitWhileLoadingVideo"));	
			VideoAdManager.ShowVideo();
		}
		else
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("VerifyInternet"));	
		}
		
		
	}
	
	private void CloseButtonOnClick(GameObject GO_received)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	#endregion
	
	#region Private methods
	/// <summary>
	/// Any reachability other than NotReachable, whether carrier or local network, counts as
	/// connected. This only reflects the device's network state.
	/// </summary>
	private bool IsThereInternetConnection()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			return true;
		}
		else
		{
			return false;	
		}
	}
	#endregion
	
}
