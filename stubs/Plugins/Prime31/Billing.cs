// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, IAP, IAPProduct):
// billing is supported but no payment goes through unless a test sets IAP.TestPurchasesPaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class GoogleIAB
	{
		internal static bool logging;

		public static void enableLogging(bool shouldEnable)
		{
			logging = shouldEnable;
		}

		public static void init(string publicKey)
		{
			// Billing is reported as supported at once, every time, unlike the plugin, which binds
			// to the Play billing service and can raise billingNotSupportedEvent.
			GoogleIABManager.billingSupported();
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

		internal static void billingSupported()
		{
			if (billingSupportedEvent != null) billingSupportedEvent();
		}

		/// <summary>As Android reports a purchase: bought, then (for a consumable) consumed.</summary>
		internal static void purchased(GooglePurchase purchase, bool consume)
		{
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
			if (consume && consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
		}
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
		}

		public string productId { get; internal set; }
		public string orderId { get; internal set; }
		public string purchaseToken { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }
	}

	public class IAPProduct
	{
		public string productId { get; internal set; }
		public string title { get; internal set; }
		public string description { get; internal set; }
		public string price { get; internal set; }
		public string currencyCode { get; internal set; }
	}

	public static class IAP
	{
		/// <summary>Test-only: when true purchases are paid; by default every purchase fails unpaid.</summary>
		public static bool TestPurchasesPaid;

		static readonly List<GooglePurchase> purchases = new List<GooglePurchase>();

		/// <summary>Owned, unconsumed purchases.</summary>
		public static IEnumerable<GooglePurchase> androidPurchasedItems
		{
			get { return purchases.ToList(); }
		}

		/// <summary>The store lists every asked Android id, with a plain title, description and price.</summary>
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			// Every asked id is listed with a fixed 0.99 USD price and the iOS ids are ignored,
			// unlike Google Play, which returns only the products set up for the app, at their own
			// prices.
			completionHandler(androidSkus.Select(id => new IAPProduct { productId = id, title = id, description = id, price = "0.99", currencyCode = "USD" }).ToList());
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			purchase(productId, true, completionHandler);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			purchase(productId, false, completionHandler);
		}

		static void purchase(string productId, bool consume, Action<bool, string> completionHandler)
		{
			string error = !TestPurchasesPaid ? "Payment declined: the billing stand-in takes no payments"
				: purchases.Any(p => p.productId == productId) ? "Item Already Owned" : null;
			if (GoogleIAB.logging) Console.WriteLine("GoogleIAB purchase " + productId + ": " + (error ?? "paid"));
			if (error != null)
			{
				completionHandler(false, error);
				return;
			}
			GooglePurchase bought = new GooglePurchase { productId = productId, orderId = "GPA.stand-in." + Guid.NewGuid().ToString("N"), purchaseToken = "stand-in-purchase-" + Guid.NewGuid().ToString("N"), purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
			if (!consume) purchases.Add(bought);
			GoogleIABManager.purchased(bought, consume);
			completionHandler(true, null);
		}
	}
}
