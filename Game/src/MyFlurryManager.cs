/*
 * Wraps the Flurry plugin for banner, interstitial and video ads. The public Show and Play methods
 * only ask for an ad for a named space; the ad is displayed later, in spaceDidReceiveAdEvent. When
 * a space reports no ad or a failed fetch, control passes to AdNetworkSelectManager or
 * VideoAdManager so they can try another network. Two visibility flags are shared between the
 * request methods and that callback, so a banner or interstitial shows at most once per request.
 * Listeners are attached in OnEnable and removed in OnDisable, so callbacks reach this component
 * only while it is enabled.
 */
using UnityEngine;
using Prime31;


public class MyFlurryManager : MonoBehaviour 
{
	/// <summary>
	/// Receives the fallback calls for failed banner and interstitial spaces; if it is left
	/// unassigned, those callbacks throw a NullReferenceException.
	/// </summary>
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	public MyVideoAdManager VideoAdManager;

	/// <summary>
	/// ShowBanner clears this flag and the first display sets it, so repeated receive events for
	/// the banner space do not display it again before the next ShowBanner.
	/// </summary>
	private bool isBannerVisible;
	private bool isInterstitialVisible;

	#region events
	void OnEnable()
	{
		// Every handler added here must also be removed in OnDisable, or a disabled or destroyed
		// component keeps receiving these static events.
		FlurryAndroidManager.adAvailableForSpaceEvent += adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent += onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent += onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent += onVideoCompletedEvent;
	}
	
	
	void OnDisable()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent -= adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent -= onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent -= onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent -= onVideoCompletedEvent;
	}
	#endregion
	
	
	void Start () 
	{
		FlurryAnalytics.startSession( MyGameConstants.FLURRY_APP_API_KEY, true );

		// make sure auto refresh is off since we are not placing ads, just pulling ads as needed
		FlurryAds.enableAds( false );
	}

	
	public void ShowBanner(MyBannerSizeEnum selectedBannerSize)
	{
		// Empty means no banner is wanted, so nothing is fetched and the flag is left as it was.
		if(selectedBannerSize == MyBannerSizeEnum.Empty)
		{
			return;
		}

		// Cleared before fetching so the coming spaceDidReceiveAdEvent for the banner space is
		// allowed to display it.
		isBannerVisible = false;
		FlurryAds.fetchAdsForSpace( MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.BannerBottom );
	}

	public void ShowInterstitial()
	{
		isInterstitialVisible = false;
		FlurryAds.fetchAdsForSpace( MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.FullScreen );
	}

	
	public void PlayVideo()
	{
		// Video has no visibility flag, so every receive event for the video space displays it.
		FlurryAds.fetchAdsForSpace( MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.FullScreen );
	}

	public void DestroyBanner()
	{
		Debug.Log("My Flurry DestroyBanner");
		// Only removes the space; isBannerVisible is cleared by ShowBanner, not here.
		FlurryAds.removeAd( MyGameConstants.FLURRY_ID_BANNER );
	}

	#region event listeners
	void adAvailableForSpaceEvent( string adSpace )
	{
		Debug.Log( "My Flurry adAvailableForSpaceEvent: " + adSpace);
	}

	
	void adNotAvailableForSpaceEvent( string adSpace )
	{
		Debug.Log( "My Flurry adNotAvailableForSpaceEvent: " + adSpace);

		// Spaces are matched by exact string equality against the constants; a space matching none
		// of them is only logged.
		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
		{
			// Unlike the interstitial and video branches, the banner space is not removed before
			// falling back.
			AdNetworkSelectManager.ShowBanner_TryAnother();
			isBannerVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) 
		{
			FlurryAds.removeAd( adSpace );
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			isInterstitialVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) 
		{
			FlurryAds.removeAd( adSpace );
			VideoAdManager.ShowVideo_TryAnother();
		}
	}


	/// <summary>
	/// Routes exactly like adNotAvailableForSpaceEvent, so "no ad" and "failed to receive" lead to
	/// the same fallback.
	/// </summary>
	void spaceDidFailToReceiveAdEvent( string adSpace )
	{
		Debug.Log( "My Flurry spaceDidFailToReceiveAdEvent: " + adSpace );

		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
		{
			AdNetworkSelectManager.ShowBanner_TryAnother();
			isBannerVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) 
		{
			FlurryAds.removeAd( adSpace );
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			isInterstitialVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) 
		{
			FlurryAds.removeAd( adSpace );
			VideoAdManager.ShowVideo_TryAnother();
		}
	}

	
	void spaceDidReceiveAdEvent( string adSpace )
	{
		Debug.Log( "My Flurry spaceDidReceiveAdEvent: " + adSpace);

		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
		{
			// Guard keeps extra receive events for one request from displaying the banner twice.
			if(!isBannerVisible)
			{
				FlurryAds.displayAd( MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.BannerBottom, 1000 );
				isBannerVisible = true;
			}
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) 
		{
			if(!isInterstitialVisible)
			{
				FlurryAds.displayAd( MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.FullScreen, 1000 );
				isInterstitialVisible = true;
			}
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) 
		{
			FlurryAds.displayAd( MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.FullScreen, 1000 );
		}
	}
	

	void onVideoCompletedEvent(string adSpace)
	{
		// Runs before the space check, so any space reporting completion is removed, but coins are
		// awarded only for the video space.
		FlurryAds.removeAd(adSpace );
		Debug.Log("My Flurry onVideoCompletedEvent: " + adSpace);

		if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
		{
			VideoAdManager.giveCoinsForPlayingVideo();
		}
	}


	void onAdClosedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onAdClosedEvent: " + adSpace);
		// Closing an ad of any space removes it; the visibility flags are left untouched.
		FlurryAds.removeAd( adSpace );
	}

	void onApplicationExitEvent( string adSpace )
	{
		Debug.Log("My Flurry onApplicationExitEvent: " + adSpace);
	}

	void onRenderFailedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onRenderFailedEvent: " + adSpace);
	}

	void onAdClickedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onAdClickedEvent: " + adSpace);
	}

	void onAdOpenedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onAdOpenedEvent: " + adSpace);
	}

	#endregion
}
