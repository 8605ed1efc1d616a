// Stand-in for the AdColony Unity plug-in (AdColony): not the real SDK. Videos are printed, the reward comes a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;


public static class AdColony
{
	/// <summary>
	/// Set by a test to leave every zone without a video.
	/// </summary>
	public static bool Fails;

	/// <summary>
	/// Raised after a rewarded video: success, currency name, amount.
	/// </summary>
	public static event Action<bool, string, int> OnV4VCResult;

	private static List<string> zones = new List<string>();

	public static void Configure( string clientOptions, string appId, params string[] zoneIds )
	{
		zones = new List<string>( zoneIds );
	}

	public static bool IsV4VCAvailable( string zoneId )
	{
		return !Fails && zones.Contains( zoneId );
	}

	public static void ShowV4VC( bool popup, string zoneId )
	{
		Debug.Log( "AdColony video shown: " + zoneId );
		Player.Later( () =>
		{
			if( OnV4VCResult != null )
			{
				OnV4VCResult( true, "coins", 20 );
			}
		} );
	}
}
