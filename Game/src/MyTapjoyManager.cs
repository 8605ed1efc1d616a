/*
 * Bridges the Tapjoy SDK to the game's coins and ad fallbacks. OnEnable subscribes to SDK events
 * and connects; a successful connect requests content for the notice, video, interstitial and
 * offerwall placements and fetches the currency balance. A show call uses a placement only when
 * its content is both available and ready; otherwise video and interstitial requests fall through
 * to the other ad managers. Dismissed placements are requested again so they are loaded for the
 * next show.
 */
using UnityEngine;
using TapjoyUnity;

public class MyTapjoyManager : MonoBehaviour
{
	public UILabel 					TopBarCoinLabel;

	public MyVideoAdManager			VideoAdManager;
	public MyAdNetworkSelectManager	AdNetworkSelectManager;

	public TJPlacement 				Placement_Notice;
	public TJPlacement 				Placement_Video;
	public TJPlacement 				Placement_Interstitial;
	public TJPlacement 				Placement_Offerwall;

	/// <summary>
	/// Set when the offerwall is asked for before it is ready, so the content-ready event can show
	/// it once it loads.
	/// </summary>
	private bool 					showOfferwall = false;

	void OnEnable ()
	{
		// Transact with Tapjoy on initially successful connect and balance fetch
		Tapjoy.OnConnectSuccess 		 	+= HandleConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse	+= HandleGetCurrencyBalanceResponse;

		// Show placement content as available
		TJPlacement.OnContentReady			+= HandlePlacementContentReady;
		TJPlacement.OnContentDismiss 		+= HandlePlacementContentDismiss;

		// Video
		Tapjoy.OnVideoError 				+= HandleVideoError;

		// Handlers are added before connecting, so a connect success raised from here reaches
		// HandleConnectSuccess.
		TapjoyConnect ();
	}

	void OnDisable ()
	{
		Tapjoy.OnConnectSuccess		 		-= HandleConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse	-= HandleGetCurrencyBalanceResponse;

		TJPlacement.OnContentReady			-= HandlePlacementContentReady;
		TJPlacement.OnContentDismiss 		-= HandlePlacementContentDismiss;

		Tapjoy.OnVideoError 				-= HandleVideoError;
	}

	// Initializes the Tapjoy
	public void TapjoyConnect()
	{
		// When already connected, no new success event comes from this call.
		if (!Tapjoy.IsConnected)
		{
			Tapjoy.Connect ();
		}
	}

	public void HandleConnectSuccess ()
	{
		RequestNoticePlacement ();
		RequestVideoPlacement ();
		RequestInterstitialPlacement ();
		RequestOfferwallPlacement ();

		TapjoyReceiveEarnedMoney ();
	}

	private void RequestNoticePlacement ()
	{
		// The placement is created once by name and then reused; the second check covers
		// CreatePlacement giving back null.
		if (Placement_Notice == null)
		{
			Placement_Notice = TJPlacement.CreatePlacement ("NoticePlacement");
		}
		if (Placement_Notice != null)
		{
			Placement_Notice.RequestContent ();
		}
	}

	private void RequestVideoPlacement ()
	{
		if (Placement_Video == null)
		{
			Placement_Video = TJPlacement.CreatePlacement ("VideoPlacement");
		}
		if (Placement_Video != null)
		{
			Placement_Video.RequestContent ();
		}
	}

	private void RequestInterstitialPlacement ()
	{
		if (Placement_Interstitial == null)
		{
			Placement_Interstitial = TJPlacement.CreatePlacement("InterstitialPlacement");
		}
		if (Placement_Interstitial != null)
		{
			Placement_Interstitial.RequestContent ();
		}
	}

	private void RequestOfferwallPlacement ()
	{
		if (Placement_Offerwall == null)
		{
			Placement_Offerwall = TJPlacement.CreatePlacement ("OfferwallPlacement");
		}
		if (Placement_Offerwall != null)
		{
			Placement_Offerwall.RequestContent ();
		}
	}

	public void TapjoyReceiveEarnedMoney ()
	{
		Tapjoy.GetCurrencyBalance ();
	}

	// Video Functions -------------------
	public void ShowInterstitial ()
	{
		if (Placement_Interstitial.IsContentAvailable())
		{
			if (Placement_Interstitial.IsContentReady())
			{
				Placement_Interstitial.ShowContent ();
			}
			else
			{
				AdNetworkSelectManager.ShowInterstitial_TryAnother();
			}
		}
		else
		{
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
		}
	}

	public void PlayVideo ()
	{
		if (Placement_Video.IsContentAvailable())
		{
			if (Placement_Video.IsContentReady())
			{
				// Coins are granted when the video is started, before ShowContent, not when it
				// finishes.
				VideoAdManager.giveCoinsForPlayingVideo();
		
				Placement_Video.ShowContent ();
			}
			else
			{
				// Content that is unavailable or not ready counts as a failure and hands the
				// request to the video manager's retry rotation.
				VideoAdManager.ShowVideo_TryAnother();
			}
		}
		else
		{
			VideoAdManager.ShowVideo_TryAnother();
		}
	}

	// Additional Stuff Functions -------------------
	public void ShowOfferwall ()
	{
		if (Placement_Offerwall.IsContentAvailable () && Placement_Offerwall.IsContentReady ())
		{
			Placement_Offerwall.ShowContent ();
		}
		else
		{
			// Flag him
			showOfferwall = true;

			RequestOfferwallPlacement ();
		}
	}
	// -------------------

	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance) 
	{
		// A positive balance is moved into local coins and then spent on Tapjoy, so the next
		// balance fetch does not add it again. Example: 50 local coins and a balance of 20 save
		// 70, show 70 on the label when it is enabled, and spend 20.
		if (balance > 0)
		{
			int coin = MyPlayerPrefsManager.loadCoin();
			MyPlayerPrefsManager.saveCoin(coin + balance);

			if (TopBarCoinLabel != null)
			if (TopBarCoinLabel.enabled)
			{
				TopBarCoinLabel.text = (coin + balance).ToString();
			}

			Tapjoy.SpendCurrency(balance);
		}
	}

	public void HandlePlacementContentReady (TJPlacement placement)
	{
		// Notice content is shown as soon as it loads; the offerwall is shown only when
		// ShowOfferwall has flagged it, and clearing the flag makes it show once.
		if (placement.IsContentAvailable() && placement.GetName() == "NoticePlacement")
		{
			placement.ShowContent ();
			return;
		}
		else
		if (placement.GetName () == Placement_Offerwall.GetName ())
		{
			if (showOfferwall) 
			{
				showOfferwall = false;
				placement.ShowContent();
			}
			return;
		}
	}

	public void HandleVideoError (string status)
	{
		// Any video error moves on to the next network through the video manager.
		VideoAdManager.ShowVideo_TryAnother ();
	}

	public void HandlePlacementContentDismiss (TJPlacement placement)
	{
		// Requesting again after dismissal loads fresh content for the next show; the notice
		// placement is not requested again here.
		if (placement.GetName () == Placement_Offerwall.GetName ())
		{
			RequestOfferwallPlacement();
		}
		else
		if (placement.GetName () == Placement_Interstitial.GetName ())
		{
			RequestInterstitialPlacement();
		}
		else
		if (placement.GetName () == Placement_Video.GetName ())
		{
			RequestVideoPlacement();
		}
	}
}
