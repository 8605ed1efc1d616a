/*
 * Drives AppLovin ads. Start initializes the SDK and registers the listener name
 * "AppLovinManager". ShowInterstitial and PlayVideo only request a load. onAppLovinEventReceived
 * shows the ad once it has loaded, grants coins when a reward is approved, and hands off to
 * VideoAdManager when a rewarded load fails.
 */
using System;
using UnityEngine;

public class MyAppLovinManager : MonoBehaviour
{

	public GameObject AdNetworkSelectManager;
	public MyVideoAdManager VideoAdManager;
	
	private int notListenedTries ;
	
	private void Start()
	{
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener("AppLovinManager");
		notListenedTries = 0;
	}

	public void ShowInterstitial()
	{
		AppLovin.PreloadInterstitial();
	}

	public void PlayVideo()
	{
		notListenedTries++;
		// notListenedTries counts requests made since the last event. On the fourth call with no
		// event in between, the count is 4, so it resets and asks VideoAdManager for another
		// network instead of loading again.
		if (notListenedTries > 3)
		{

			notListenedTries = 0;
			VideoAdManager.ShowVideo_TryAnother();
		}
		else
		{
			AppLovin.LoadRewardedInterstitial();	
		}
	}



	
	void onAppLovinEventReceived(string ev)
	{
		notListenedTries = 0;

		if(ev.Contains("DISPLAYEDINTER")) 
		{
		} 
		else if(ev.Contains("HIDDENINTER")) 
		{
		}
		else if(ev.Contains("LOADEDINTER"))
		{
			AppLovin.ShowInterstitial();
		}
		else if(ev.Equals("LOADINTERFAILED"))
		{
		}
		else if(ev.Contains("REWARDAPPROVEDINFO"))
		{
			VideoAdManager.giveCoinsForPlayingVideo();
		}
		else if(ev.Contains("LOADEDREWARDED"))
		{
			AppLovin.ShowRewardedInterstitial();
		}
		else if(ev.Contains("LOADREWARDEDFAILED"))
		{
			VideoAdManager.ShowVideo_TryAnother();
		}
	}
	
	
	
	

}
