/*
 * Google Play billing engine built on Prime31's GoogleIAB and IAP wrappers. init hooks the billing
 * events and starts billing with the public key. The support result goes through initCompleted,
 * after which InAppLibrary requests product data. The purchase and consume events keep the latest
 * GooglePurchase in _purchase, which supplies the validation data when a purchase callback reports
 * success. Restores scan IAP.androidPurchasedItems for owned non-consumables among the requested
 * objects.
 */
using System.Collections.Generic;
using Prime31;

public class InAppAndroid : InAppEngine
{
	/// <summary>
	/// The last purchase seen by the success events; PurchaseProduct reads it.
	/// </summary>
	private GooglePurchase _purchase;


	public InAppAndroid()
	{
	}

	public override void init()
	{
		GoogleIAB.enableLogging(false);
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;

		GoogleIAB.init(InAppConfig.ANDROID_PUBLIC_KEY);
	}

	private void OnDestroy()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	}

	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		UnityEngine.Debug.Log("purchaseSucceededEvent: " + purchase);
		_purchase = purchase;
	}

	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		UnityEngine.Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		_purchase = purchase;
	}

	private void billingNotSupportedEvent(string obj)
	{
		initCompleted(false, obj);
	}

	private void billingSupportedEvent()
	{
		initCompleted(true);
	}


	public override void requestProduct(List<InAppObject> inAppObjects)
	{
		base.requestProduct(inAppObjects);
		// The id arrays come from InAppConfig.InApps, not from the inAppObjects argument, while
		// matching later runs over requestedObjects.
		var ids = new string[InAppConfig.InApps.Count];
		var idSet = new string[InAppConfig.InApps.Count];
		for (int index = 0; index < InAppConfig.InApps.Count; index++)
		{
			ids[index] = InAppConfig.InApps[index].androidId;
			idSet[index] = InAppConfig.InApps[index].iosId;
		}

		IAP.requestProductData(idSet, ids, requestProductCompleted);

	}

	private void requestProductCompleted(List<IAPProduct> products)
	{
		// With no product list the completion is still raised, so listeners are not left waiting;
		// the products stay as they were.
		if (products == null)
		{
			requestProductCompleted();
			return;
		}

		foreach (InAppObject inApp in requestedObjects)
		{
			foreach (IAPProduct product in products)
			{
				// Matching is by androidId. The first match replaces inApp.product, which discards
				// the default price from setDefaultPrice, and formattedPrice receives the raw
				// price string.
				if (inApp.androidId != product.productId)
					continue;
				InAppProduct inAppProduct = new InAppProduct();
				inAppProduct.productId = product.productId;
				inAppProduct.title = product.title;
				inAppProduct.price = product.price;
				inAppProduct.formattedPrice = product.price;
				inAppProduct.description = product.description;
				inAppProduct.currencyCode = product.currencyCode;

				inApp.product = inAppProduct;
				break;
			}
		}

		requestProductCompleted();
	}


	public override void purchaseConsumableProduct(InAppObject inAppObject)
	{
		IAP.purchaseConsumableProduct(inAppObject.androidId, (success, message) =>
		                                    {
		                                   		PurchaseProduct(inAppObject,success,message);
		                                    });
	}

	public override void purchaseNonConsumableProduct(InAppObject inAppObject)
	{
		IAP.purchaseNonconsumableProduct(inAppObject.androidId, (success, message) =>
		                                       {
		                                   	PurchaseProduct(inAppObject,success,message);
		                                       });
	}

	private void PurchaseProduct(InAppObject inAppObject,bool success, string message = ""){
		if (success){
			// Built from _purchase, not from the callback's arguments, so it describes whatever
			// purchase the event handlers recorded last.
			inAppObject.ValidationData = new Dictionary<string, string>
			{
				{"PurchaseToken", _purchase.purchaseToken},
				{"OrderId", _purchase.orderId},
				{"ProductId", _purchase.productId}
			};
			inAppPurchaseCompleted(inAppObject);
		}else{
			inAppPurchaseFailed(inAppObject,message);
		}
	}

	public override bool canRestoreInApps()
	{
		return true;
	}

	public override bool hasInAppToRestore()
	{
		// Returns true at the first requested non-consumable whose Android id matches a purchased
		// item in the Purchased state, using the same filters as restoreInApps.
		foreach (InAppObject inApp in requestedObjects)
		{
			foreach (GooglePurchase purchase in IAP.androidPurchasedItems)
			{
				if (purchase.productId != inApp.androidId)
					continue;
				if (inApp.isConsumable == true)
					continue;
				if (purchase.purchaseState != GooglePurchase.GooglePurchaseState.Purchased)
					continue;

				return true;
			}
		}

		return false;
	}

	public override void restoreInApps()
	{
		foreach (InAppObject inApp in requestedObjects)
		{
			foreach (GooglePurchase purchase in IAP.androidPurchasedItems)
			{
				if (purchase.productId != inApp.androidId)
					continue;
				if (inApp.isConsumable == true)
					continue;
				if (purchase.purchaseState != GooglePurchase.GooglePurchaseState.Purchased)
					continue;

				// ValidationData is written on the requested object, while the event carries the
				// object InAppConfig finds for the product id; each matching purchase is reported.
				inApp.ValidationData = new Dictionary<string,string>
				{
					{"PurchaseToken", purchase.purchaseToken},
					{"OrderId", purchase.orderId},
					{"ProductId", purchase.productId}
				};
				inAppRestored(InAppConfig.getInAppWithAndroidId(purchase.productId));

			}
		}
	}

	protected void restoreInAppCompleted(string productId)
	{
		inAppRestored(InAppConfig.getInAppWithAndroidId(productId));
	}
}
