// Stand-in for the Tapjoy Unity SDK (TapjoyUnity.Tapjoy, TJPlacement): not the real SDK. Content is printed, answers come a frame later; the currency balance comes from TAPJOY_BALANCE.
using System;
using UnityEngine;


namespace TapjoyUnity
{
	public static class Tapjoy
	{
		/// <summary>
		/// Set by a test to make every placement request fail.
		/// </summary>
		public static bool Fails;

		/// <summary>
		/// The virtual currency held on Tapjoy: the TAPJOY_BALANCE setting (default 0) until a test sets it.
		/// </summary>
		public static int Balance = readBalance();

		public static bool IsConnected { get; private set; }

		public static event Action OnConnectSuccess;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
#pragma warning disable 0067
		public static event Action<string> OnVideoError;
#pragma warning restore 0067

		static Tapjoy()
		{
			// A restarted program connects again; the balance stays on Tapjoy's side.
			Player.Restarting += () => IsConnected = false;
		}

		public static void Connect()
		{
			Player.Later( () =>
			{
				IsConnected = true;
				if( OnConnectSuccess != null )
				{
					OnConnectSuccess();
				}
			} );
		}

		public static void GetCurrencyBalance()
		{
			Player.Later( () =>
			{
				if( OnGetCurrencyBalanceResponse != null )
				{
					OnGetCurrencyBalanceResponse( "coins", Balance );
				}
			} );
		}

		public static void SpendCurrency( int amount )
		{
			Balance -= amount;
		}

		private static int readBalance()
		{
			int balance;
			return int.TryParse( Environment.GetEnvironmentVariable( "TAPJOY_BALANCE" ), out balance ) ? balance : 0;
		}
	}


	public class TJPlacement
	{
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentDismiss;

		private string name;
		private bool isContentAvailable;
		private bool isContentReady;

		public static TJPlacement CreatePlacement( string name )
		{
			TJPlacement placement = new TJPlacement();
			placement.name = name;
			return placement;
		}

		public void RequestContent()
		{
			Player.Later( () =>
			{
				isContentAvailable = !Tapjoy.Fails;
				isContentReady = !Tapjoy.Fails;
				if( isContentReady && OnContentReady != null )
				{
					OnContentReady( this );
				}
			} );
		}

		public bool IsContentAvailable()
		{
			return isContentAvailable;
		}

		public bool IsContentReady()
		{
			return isContentReady;
		}

		public void ShowContent()
		{
			if( !isContentReady )
			{
				return;
			}

			// Shown content is used up: the placement has nothing until it is requested again.
			isContentAvailable = false;
			isContentReady = false;
			Debug.Log( "Tapjoy content shown: " + name );

			Player.Later( () =>
			{
				if( OnContentDismiss != null )
				{
					OnContentDismiss( this );
				}
			} );
		}

		public string GetName()
		{
			return name;
		}
	}
}
