// Stand-in for the InMobi Android plug-in (InMobiAndroid, InMobiAndroidManager, InMobiAdPosition): not the real SDK. Ads are printed, answers come a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;


public enum InMobiAdPosition
{
	BottomCenter
}


public static class InMobiAndroid
{
	/// <summary>
	/// Set by a test to make every banner and interstitial request fail.
	/// </summary>
	public static bool Fails;

	private static Dictionary<string, string> banners = new Dictionary<string, string>();

	/// <summary>
	/// Does nothing here; the real plug-in starts the InMobi SDK with this account id.
	/// </summary>
	public static void init( string accountId, Dictionary<string, string> parameters )
	{
	}

	public static void createBanner( long placementId, string name, InMobiAdPosition position, int width, int height, int refreshInterval, string keywords, Dictionary<string, string> parameters )
	{
		banners[name] = width + "x" + height + " " + position;
	}

	public static void loadBanner( string name )
	{
		Player.Later( () =>
		{
			if( Fails )
			{
				InMobiAndroidManager.answerBanner( "No fill" );
			}
			else if( banners.ContainsKey( name ) )
			{
				Debug.Log( "InMobi banner shown: " + name + " " + banners[name] );
			}
		} );
	}

	public static void destroyBanner( string name )
	{
		banners.Remove( name );
	}

	public static void loadInterstitial( long placementId, string name, string keywords, Dictionary<string, string> parameters )
	{
		Player.Later( () => InMobiAndroidManager.answerInterstitial( Fails ? "No fill" : null ) );
	}

	public static void showInterstitial( string name )
	{
		Debug.Log( "InMobi interstitial shown: " + name );
	}
}


public static class InMobiAndroidManager
{
	public static event Action<string> onBannerRequestFailedEvent;
	public static event Action<string> onInterstitialFailedEvent;
	public static event Action onInterstitialLoadedEvent;

	internal static void answerBanner( string error )
	{
		if( onBannerRequestFailedEvent != null )
		{
			onBannerRequestFailedEvent( error );
		}
	}

	internal static void answerInterstitial( string error )
	{
		if( error != null )
		{
			if( onInterstitialFailedEvent != null )
			{
				onInterstitialFailedEvent( error );
			}
		}
		else if( onInterstitialLoadedEvent != null )
		{
			onInterstitialLoadedEvent();
		}
	}
}
