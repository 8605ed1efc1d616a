// Stand-in for the AppLovin Unity plug-in (AppLovin): not the real SDK. Ads are printed; events reach the listener GameObject a frame later through SendMessage.
using UnityEngine;


public static class AppLovin
{
	/// <summary>
	/// Set by a test to make every load fail.
	/// </summary>
	public static bool Fails;

	private static string listenerName;

	public static void InitializeSdk()
	{
	}

	public static void SetUnityAdListener( string gameObjectName )
	{
		listenerName = gameObjectName;
	}

	public static void PreloadInterstitial()
	{
		Player.Later( () => send( Fails ? "LOADINTERFAILED" : "LOADEDINTER" ) );
	}

	public static void ShowInterstitial()
	{
		Debug.Log( "AppLovin interstitial shown" );
		Player.Later( () => send( "DISPLAYEDINTER" ) );
	}

	public static void LoadRewardedInterstitial()
	{
		Player.Later( () => send( Fails ? "LOADREWARDEDFAILED" : "LOADEDREWARDED" ) );
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log( "AppLovin rewarded video shown" );
		Player.Later( () => send( "REWARDAPPROVEDINFO" ) );
	}

	private static void send( string ev )
	{
		GameObject listener = listenerName == null ? null : GameObject.Find( listenerName );
		if( listener != null )
		{
			listener.SendMessage( "onAppLovinEventReceived", ev );
		}
	}
}
