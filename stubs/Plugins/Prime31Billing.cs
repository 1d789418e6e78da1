// Stands in for Prime31's Google in-app billing plug-in (IAP combo, GoogleIAB, GoogleIABManager).
// Billing is reported supported and product data lists the ids asked for, but nothing is ever sold:
// every purchase is answered unpaid (purchaseFailedEvent). Only a test may raise the paid events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId;
		public string price = string.Empty;
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public static class IAP
	{
		public static void init(string androidPublicKey)
		{
			GoogleIAB.init(androidPublicKey);
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			var products = new List<IAPProduct>();
			foreach (string sku in androidSkus)
				products.Add(new IAPProduct { productId = sku });
			completionHandler(products);
		}
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			GoogleIABManager.billingSupported();
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Debug.Log("GoogleIAB: purchase of " + sku + " not paid");
			GoogleIABManager.purchaseFailed("purchase not paid: " + sku, 1);
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABManager.consumePurchaseFailed("not owned: " + sku);
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void purchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void consumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}
}
