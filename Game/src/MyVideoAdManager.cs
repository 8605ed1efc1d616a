/*
 * Chooses which ad network plays a rewarded video and enforces a daily play limit. ShowVideo
 * cycles AdColony, Flurry, AppLovin and Tapjoy, advancing the choice before each play, so a later
 * call such as Tapjoy's fallback to ShowVideo_TryAnother reaches the next network.
 * giveCoinsForPlayingVideo pays the reward, counts the play and resets the retry counter.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MyVideoAdManager : MonoBehaviour 
{
	public UILabel 				TopBarCoinLabel;

	public MyFlurryManager 		FlurryManager;
	public MyAdColonyManager 	AdColonyManager;
	public MyTapjoyManager 		TapjoyManager;
	public MyAppLovinManager 	AppLovinManager;

	private MyAdNetworkEnum 	adNetworkToUse = MyAdNetworkEnum.AdColony;

	/// <summary>
	/// Counts fallback attempts since the last paid video. ShowVideo_TryAnother calls 1 to 13
	/// retry; the 14th sees 13 &gt; 12, resets the count to 0 and shows a try-tomorrow toast.
	/// </summary>
	int countTryNumber = 0;

	
	public void ShowVideo_TryAnother ()
	{
		if (countTryNumber > 12)
		{
			countTryNumber = 0;
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("AdColonyTryTomorrow"));

			return;
		}

		countTryNumber ++;

		ShowVideo ();
	}


	public void ShowVideo ()
	{
		if (verifyIfPlayVideo())
		{
			switch (adNetworkToUse)
			{ 
				case MyAdNetworkEnum.AdColony:
					adNetworkToUse = MyAdNetworkEnum.Flurry;
		
					AdColonyManager.Initialize();
					AdColonyManager.PlayVideo();
					break;

				case MyAdNetworkEnum.Flurry:
					adNetworkToUse = MyAdNetworkEnum.AppLovin;
		
					FlurryManager.PlayVideo();
					break;

				case MyAdNetworkEnum.AppLovin:
					adNetworkToUse = MyAdNetworkEnum.Tapjoy;
		
					AppLovinManager.PlayVideo();
					break;

				case MyAdNetworkEnum.Tapjoy:
					adNetworkToUse = MyAdNetworkEnum.AdColony;
					
					TapjoyManager.PlayVideo ();
					break;

				// Any other value, such as None, plays AdColony and moves on to Flurry.
				default:
					adNetworkToUse = MyAdNetworkEnum.Flurry;
		
					AdColonyManager.Initialize();
					AdColonyManager.PlayVideo();
					break;
			}
		}
		else
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("AdColonyTryTomorrow"));
		}
	}

	public void giveCoinsForPlayingVideo ()
	{
		int coin = MyPlayerPrefsManager.loadCoin();
		MyPlayerPrefsManager.saveCoin(coin + MyGameConstants.COIN_WATCH_VIDEO);

		if (TopBarCoinLabel != null)
		if (TopBarCoinLabel.enabled)
		{
			TopBarCoinLabel.text = (coin + MyGameConstants.COIN_WATCH_VIDEO).ToString();
		}

		// The play count feeds the daily limit in verifyIfPlayVideo.
		MyPlayerPrefsManager.saveVideoPlayTimes(MyPlayerPrefsManager.loadVideoPlayTimes() + 1);
		countTryNumber = 0;
	}

	/// <summary>
	/// Allows a video while today's play count is below MAX_VIDEO_PLAY_PER_DAY. A first run, or a
	/// stored date earlier than today, resets the count to 0 and stores now. A stored date later
	/// than today stores now and refuses. On the same day the stored time is left as it is and only
	/// the count decides: if the limit were 3, counts 0 to 2 would allow and 3 would refuse.
	/// </summary>
	public bool verifyIfPlayVideo ()
	{
		string frmStringDateTimeNow = "MM-dd-yy hh:mm:ss";

		string nowDateTime 			= System.DateTime.Now.ToString(frmStringDateTimeNow, System.Globalization.CultureInfo.InvariantCulture);
		System.DateTime dtNow 		= System.DateTime.ParseExact(nowDateTime, frmStringDateTimeNow, System.Globalization.CultureInfo.InvariantCulture);

		string lastPlayDateTimeString = MyPlayerPrefsManager.loadLastVideoDateTime();
		
		
		if (lastPlayDateTimeString.Equals(string.Empty))
		{
			MyPlayerPrefsManager.saveVideoPlayTimes(0);
			MyPlayerPrefsManager.saveLastVideoDateTime(nowDateTime);
			
			return true;
		}
		
		DateTime dtLastPlay = DateTime.ParseExact(lastPlayDateTimeString, frmStringDateTimeNow, System.Globalization.CultureInfo.InvariantCulture);
		
		int lastPlayDay   = dtLastPlay.Day;
		int lastPlayMonth = dtLastPlay.Month;
		int lastPlayYear  = dtLastPlay.Year;
		
		int nowDay   = dtNow.Day;
		int nowMonth = dtNow.Month;
		int nowYear  = dtNow.Year;

		if (lastPlayYear < nowYear || (lastPlayYear == nowYear && (lastPlayMonth < nowMonth || (lastPlayMonth == nowMonth && lastPlayDay < nowDay))))
		{
			MyPlayerPrefsManager.saveVideoPlayTimes(0);
			MyPlayerPrefsManager.saveLastVideoDateTime(nowDateTime);
			return true;
		}
		else
		if (lastPlayYear > nowYear || (lastPlayYear == nowYear && (lastPlayMonth > nowMonth || (lastPlayMonth == nowMonth && lastPlayDay > nowDay))))
		{
			MyPlayerPrefsManager.saveLastVideoDateTime(nowDateTime);
			return false;
		}

		int videoPlayTimes = MyPlayerPrefsManager.loadVideoPlayTimes();
		if (videoPlayTimes < MyGameConstants.MAX_VIDEO_PLAY_PER_DAY)
		{
			return true;
		}

		return false;
	}

}
