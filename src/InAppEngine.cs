/*
 * Base for the store engines. Each public event is raised by a protected helper only when a
 * handler is attached. requestProduct records the list; subclasses fill in product data and then
 * signal completion. Restore checks return false in the base, and every other operation is a
 * no-op.
 */
using System;
using System.Collections.Generic;

public class InAppEngine
{
	public event Action<bool, string> onInitCompleted;
	public event Action onRequestProductCompleted;
	public event Action<InAppObject> onInAppPurchaseCompleted;
	public event Action<InAppObject, string> onInAppPurchaseFailed;
	public event Action<InAppObject> onInAppRestored;

	/// <summary>
	/// Starts empty, so the restore loops find nothing before requestProduct. It holds the caller's
	/// list reference, so product data set on its items is visible through that same list.
	/// </summary>
	protected List<InAppObject> requestedObjects = new List<InAppObject>();

	public InAppEngine()
	{
	}

	public virtual void init()
	{
	}

	/// <summary>
	/// The error defaults to an empty string when a subclass reports success.
	/// </summary>
	protected void initCompleted(bool success, string error = "")
	{
		if (onInitCompleted != null)
			onInitCompleted(success, error);
	}

	public virtual void requestProduct(List<InAppObject> inAppObjects)
	{
		this.requestedObjects = inAppObjects;
	}

	protected void requestProductCompleted()
	{
		if (onRequestProductCompleted != null)
			onRequestProductCompleted();
	}

	public virtual void purchaseConsumableProduct(InAppObject inAppObject)
	{
	}

	public virtual void purchaseNonConsumableProduct(InAppObject inAppObject)
	{
	}

	protected void inAppPurchaseCompleted(InAppObject inApp)
	{
		if (onInAppPurchaseCompleted != null)
			onInAppPurchaseCompleted(inApp);
	}

	protected void inAppPurchaseFailed(InAppObject inApp, string message = "")
	{
		if (onInAppPurchaseFailed != null)
			onInAppPurchaseFailed(inApp, message);
	}

	public virtual bool canRestoreInApps()
	{
		return false;
	}

	public virtual bool hasInAppToRestore()
	{
		return false;
	}

	public virtual void restoreInApps()
	{
	}

	protected void inAppRestored(InAppObject inApp)
	{
		if (onInAppRestored != null)
			onInAppRestored(inApp);
	}
}
