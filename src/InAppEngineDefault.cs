/*
 * Engine for the editor and standalone builds. The product request completes at once without
 * fetching any store data. Purchases succeed only in the editor and otherwise fail with an empty
 * message. canRestoreInApps says yes, but restoring does nothing.
 */
using UnityEngine;

public class InAppEngineDefault : InAppEngine
{
	public InAppEngineDefault()
	{
	}

	public override void requestProduct(System.Collections.Generic.List<InAppObject> inAppObjects)
	{
		base.requestProduct(inAppObjects);
		requestProductCompleted();
	}

	public override void purchaseConsumableProduct(InAppObject inAppObject)
	{
		if (Application.isEditor)
		{
			inAppPurchaseCompleted(inAppObject);
		}
		else
		{
			inAppPurchaseFailed(inAppObject);
		}
	}

	public override void purchaseNonConsumableProduct(InAppObject inAppObject)
	{
		if (Application.isEditor)
		{
			inAppPurchaseCompleted(inAppObject);
		}
		else
		{
			inAppPurchaseFailed(inAppObject);
		}
	}

	public override bool canRestoreInApps()
	{
		return true;
	}

	public override void restoreInApps()
	{
	}
}
