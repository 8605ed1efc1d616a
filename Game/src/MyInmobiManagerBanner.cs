/*
 * Shows InMobi banners. Start initializes the SDK with the banner id. ShowBanner creates and loads
 * a bottom-centered banner named "banner1" for the two supported sizes, and DestroyBanner removes
 * that same name. A failed banner request, heard only while the component is enabled, hands
 * control to AdNetworkSelectManager to try another network.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyInmobiManagerBanner : MonoBehaviour 
{
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	private bool disableInterstitial;


	#region events
	void OnEnable()
	{
		InMobiAndroidManager.onBannerRequestFailedEvent 	 	+= onBannerRequestFailedEvent;
	}
	
	
	void OnDisable()
	{
		InMobiAndroidManager.onBannerRequestFailedEvent 	 	-= onBannerRequestFailedEvent;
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
		InMobiAndroid.init( MyGameConstants.INMOBI_BANNER_ID, initParams );
	}

	public void ShowBanner(MyBannerSizeEnum selectedBannerSize)
	{
		// Sizes other than these two cases, including Empty, create nothing.
		switch(selectedBannerSize)
		{
		case MyBannerSizeEnum.Banner_320x50:
			Dictionary<string, string> parametersFalseArray = new Dictionary<string, string>();
			parametersFalseArray.Add(string.Empty, string.Empty);
			InMobiAndroid.createBanner( MyGameConstants.INMOBI_BANNER_PLACEMENT_ID, "banner1", InMobiAdPosition.BottomCenter, 320, 50, 30, string.Empty, parametersFalseArray );
			InMobiAndroid.loadBanner( "banner1" );
			break;

		case MyBannerSizeEnum.Banner_728x90:
			InMobiAndroid.createBanner( MyGameConstants.INMOBI_BANNER_PLACEMENT_ID, "banner1", InMobiAdPosition.BottomCenter, 728, 90, 30, string.Empty, null );
			InMobiAndroid.loadBanner( "banner1" );
			break;
		}
	}

	public void DestroyBanner()
	{
		InMobiAndroid.destroyBanner( "banner1" );
	}


	#region events
	void onBannerRequestFailedEvent( string error )
	{
		AdNetworkSelectManager.ShowBanner_TryAnother();
	}
	#endregion

}
