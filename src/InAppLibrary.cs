/*
 * Singleton view that fronts in-app purchases. Init chooses an engine by build type, with the
 * editor always getting InAppEngineDefault, subscribes to its events and starts it. A successful
 * init requests InAppConfig.InApps, and completion logs them and dispatches
 * ShopRequestProductsCompleted. Purchases are routed by isConsumable, and results are re-raised
 * through this class's own events. The signals are injected properties.
 */
using System;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;

public class InAppLibrary : MonoSingletonView<InAppLibrary>
{
	public InAppEngine engine;

	public event Action<InAppObject> onInAppRestored;
	public event Action<InAppObject> onInAppPurchaseCompleted;
	public event Action<InAppObject, string> onInAppPurchaseFailed;

    [Inject]
	public ShopRequestProductsCompleted ShopRequestProductsCompleted { get; set; }
    [Inject]
    public ShopPurchaseSuccessful ShopPurchaseSuccessful { get; set; }
    [Inject]
	public UnlockSettingSignal UnlockSettingSignal { get; set; }
    [Inject]
	public UserUpdatedHighestSettingSignal UserUpdatedHighestSettingSignal { get; set; }
    public void Init()
	{
		switch (GeneralConfig.buildType)
		{
			case (GeneralConfig.BUILD_TYPE.STANDALONE):
				engine = new InAppEngineDefault();
				break;

			case (GeneralConfig.BUILD_TYPE.ANDROID):
				engine = new InAppAndroid();
				break;

			case (GeneralConfig.BUILD_TYPE.IOS):
				engine = new InAppIOS();
				break;

			default:
				engine = new InAppEngineDefault();
				break;
		}

		if (Application.isEditor)
		{
			this.engine = new InAppEngineDefault();
		}

		Debug.Log("InApp engine selected : " + engine.GetType());
		engine.onInitCompleted += onInitCompleted;
		engine.onRequestProductCompleted += OnRequestProductCompleted;
		engine.onInAppRestored += inAppRestored;
		engine.onInAppPurchaseCompleted += inAppPurchaseCompleted;
		engine.onInAppPurchaseFailed += inAppPurchaseFailed;
		// Called last so the handlers are attached before any callback. InAppEngineDefault and
		// InAppIOS keep the base no-op init, so the product-request chain does not start for them.
		engine.init();
	}

	private void onInitCompleted(bool success, string error)
	{
		// On failure it only logs, so products are not requested and ShopRequestProductsCompleted
		// is not dispatched.
		if (!success)
		{
			Debug.Log("InApp onInitCompleted error: " + error);
			return;
		}

		engine.requestProduct(InAppConfig.InApps);
	}

	private void OnRequestProductCompleted()
	{
		Debug.Log("InApps requested");

		foreach (InAppObject inApp in InAppConfig.InApps)
		{
			Debug.Log(inApp.ToString());
		}
		ShopRequestProductsCompleted.Dispatch();
	}

	public void purchaseProduct(InAppObject inAppObject)
	{
		Debug.Log("InApp try to purchase: " + inAppObject.GetType());

		if (inAppObject.isConsumable)
		{
			engine.purchaseConsumableProduct(inAppObject);
		}
		else
		{
			engine.purchaseNonConsumableProduct(inAppObject);
		}
	}

	private void inAppPurchaseCompleted(InAppObject obj)
	{
		Debug.Log("InApp purchase completed: " + obj.GetType());
		if (onInAppPurchaseCompleted != null)
			onInAppPurchaseCompleted(obj);

	    // Runs after listeners are notified; the id is appended to the current user's inApp list
	    // with no duplicate check here.
	    UserManager.Instance.currentUser.inApp.Add(obj.id);
	}
	
	/// <summary>
	/// Not called by purchase completion in this class; it dispatches shop success, the unlock for
	/// the user's highest setting, and the setting-updated signal.
	/// </summary>
	public void TriggerAfterPurchaseUpdate()
	{
		ShopPurchaseSuccessful.Dispatch();

		UnlockSettingSignal.Dispatch(UserManager.Instance.currentUser.profile.HighestSetting);
		UserUpdatedHighestSettingSignal.Dispatch();
	}

	private void inAppPurchaseFailed(InAppObject obj, string message)
	{
		Debug.Log("InApp purchase failed: " + message);
		if (onInAppPurchaseFailed != null)
			onInAppPurchaseFailed(obj, message);
	}

	public bool canRestoreInApps()
	{
		return engine.canRestoreInApps();
	}

	public void restoreInApps()
	{
		engine.restoreInApps();
	}

	private void inAppRestored(InAppObject obj)
	{
		if (onInAppRestored != null)
			onInAppRestored(obj);
	}
}
