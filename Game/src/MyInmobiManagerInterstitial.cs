/*
 * Loads and shows InMobi interstitials named "interstitial1". ShowInterstitial clears
 * disableInterstitial and requests a load. The first loaded or failed event after that either
 * shows the ad or asks AdNetworkSelectManager to try another network. Because the flag is set
 * again after handling, later events for the same request do nothing until ShowInterstitial is
 * called again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyInmobiManagerInterstitial : MonoBehaviour 
{
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	private bool disableInterstitial;


	#region events
	void OnEnable()
	{
		InMobiAndroidManager.onInterstitialFailedEvent 	 	+= onInterstitialFailedEvent;
		InMobiAndroidManager.onInterstitialLoadedEvent 	 	+= onInterstitialLoadedEvent;
	}
	
	
	void OnDisable()
	{
		InMobiAndroidManager.onInterstitialFailedEvent 	 	-= onInterstitialFailedEvent;
		InMobiAndroidManager.onInterstitialLoadedEvent 	 	-= onInterstitialLoadedEvent;
	}
	#endregion

	void Start () 
	{
		InitializeInmobi();
	}

	
	public void InitializeInmobi () 
	{
		Dictionary<string,string> initParams = new Dictionary<string,string>();
		initParams.Add("age", "17");
		InMobiAndroid.init( MyGameConstants.INMOBI_INTERSTITIAL_ID, initParams );
	}




	public void ShowInterstitial()
	{

		disableInterstitial = false;

		Dictionary<string, string> parametersFalseArray = new Dictionary<string, string>();
		parametersFalseArray.Add(string.Empty, string.Empty);
		
		InMobiAndroid.loadInterstitial( MyGameConstants.INMOBI_INTERSTITIAL_PLACEMENT_ID, "interstitial1", string.Empty, parametersFalseArray );
	}


	#region events
	void onInterstitialFailedEvent( string error )
	{
		// Ignores failures that come after the request was already handled, so one request falls
		// back at most once.
		if(disableInterstitial) return;

		AdNetworkSelectManager.ShowInterstitial_TryAnother();

		disableInterstitial = true;
	}
	
	
	void onInterstitialLoadedEvent()
	{
		// Ignores loads that come after the request was already handled, so one request shows at
		// most one interstitial.
		if(disableInterstitial) return;

		InMobiAndroid.showInterstitial( "interstitial1" );

		disableInterstitial = true;
	}
	
	void onBannerRequestFailedEvent( string error )
	{
		AdNetworkSelectManager.ShowBanner_TryAnother();
	}

	#endregion
	



}
