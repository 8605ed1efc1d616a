// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): not the real SDK. It answers unpaid: the inventory is empty (the shop keeps its default prices) and a purchase NEVER succeeds, whatever the settings; only a test's own call of MyCoinShopScreenManager.consumePurchaseSucceededEvent credits a pack.
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; set; }
	}


	public class GoogleSkuInfo
	{
		public string productId { get; private set; }
		public string price { get; private set; }
	}


	public static class GoogleIAB
	{
		public static void init( string publicKey )
		{
		}

		public static void queryInventory( string[] skus )
		{
			Player.Later( () => GoogleIABManager.answerInventory() );
		}

		public static void purchaseProduct( string sku )
		{
			Debug.Log( "Google billing: " + sku + " not paid (no store here)" );
		}

		public static void consumeProduct( string sku )
		{
			Debug.Log( "Google billing: nothing owned to consume for " + sku );
		}
	}


	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable 0067
		// Declared because the shop subscribes; nothing here ever raises them.
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
#pragma warning restore 0067

		internal static void answerInventory()
		{
			if( queryInventorySucceededEvent != null )
			{
				queryInventorySucceededEvent( new List<GooglePurchase>(), new List<GoogleSkuInfo>() );
			}
		}
	}
}
