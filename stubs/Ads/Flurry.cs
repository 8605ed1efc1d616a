// Stand-in for Prime31's Flurry plug-in (FlurryAnalytics, FlurryAds, FlurryAndroidManager): not the real SDK. Ads are printed, answers come a frame later; a full-screen ad plays its video to the end unless a test closes it.
using System;
using UnityEngine;


namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession( string apiKey, bool enableCrashReporting )
		{
		}
	}


	public static class FlurryAds
	{
		/// <summary>
		/// Set by a test to make every fetch fail.
		/// </summary>
		public static bool Fails;

		/// <summary>
		/// Set by a test: the player closes each full-screen ad before its video ends.
		/// </summary>
		public static bool ClosedBeforeTheEnd;

		public static void enableAds( bool enableTestAds )
		{
		}

		public static void fetchAdsForSpace( string space, FlurryAdPlacement placement )
		{
			Player.Later( () => FlurryAndroidManager.answerFetch( space, !Fails ) );
		}

		public static void displayAd( string space, FlurryAdPlacement placement, long timeout )
		{
			Debug.Log( "Flurry ad shown: " + space + " (" + placement + ")" );
			if( placement == FlurryAdPlacement.FullScreen )
			{
				Player.Later( () => FlurryAndroidManager.answerDisplay( space, !ClosedBeforeTheEnd ) );
			}
		}

		public static void removeAd( string space )
		{
		}
	}


	public static class FlurryAndroidManager
	{
#pragma warning disable 0067
		public static event Action<string> adAvailableForSpaceEvent;
		public static event Action<string> adNotAvailableForSpaceEvent;
		public static event Action<string> onAdClosedEvent;
		public static event Action<string> onApplicationExitEvent;
		public static event Action<string> onRenderFailedEvent;
		public static event Action<string> spaceDidFailToReceiveAdEvent;
		public static event Action<string> spaceDidReceiveAdEvent;
		public static event Action<string> onAdClickedEvent;
		public static event Action<string> onAdOpenedEvent;
		public static event Action<string> onVideoCompletedEvent;
#pragma warning restore 0067

		internal static void answerFetch( string space, bool received )
		{
			Action<string> handler = received ? spaceDidReceiveAdEvent : spaceDidFailToReceiveAdEvent;
			if( handler != null )
			{
				handler( space );
			}
		}

		internal static void answerDisplay( string space, bool completed )
		{
			if( completed && onVideoCompletedEvent != null )
			{
				onVideoCompletedEvent( space );
			}
			if( onAdClosedEvent != null )
			{
				onAdClosedEvent( space );
			}
		}
	}
}
