/*
 * Mediates a shop info view. An OpenShopInfo signal stores the config and shows the view, a click
 * buys that config's item, and a ShopPurchaseSuccessful signal hides the view. For four
 * unlock-type items the click also subscribes to the in-app library's completion and failure
 * events, and the completion handler dispatches UnlockSettingSignal with the user's highest
 * setting. SignOut detaches those handlers after either outcome and on destroy.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class ShopInfoMediator : Mediator
{
	// Fields
	private IAPConfig _iapConfig;

	// Properties
	[Inject]
	public ShopInfoView view { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public OpenShopInfo OpenShopInfo { get; set; }

	[Inject]
	public ShopPurchaseSuccessful ShopPurchaseSuccessful { get; set; }

	[Inject]
	public UnlockSettingSignal UnlockSettingSignal { get; set; }

	// Methods
	private void OnDestroy ()
	{
		// Any exception from SignOut is caught and discarded, so destruction goes on even if
		// detaching throws.
		try
		{
			SignOut();
		}
		catch (System.Exception)
		{
		}
	}

	public override void OnRegister ()
	{
		view.OnClickSignal.AddListener(OnClickSignal);
		OpenShopInfo.AddListener(OnOpenShopInfo);
		ShopPurchaseSuccessful.AddListener(OnPurchaseCompleted);
	}

	public override void OnRemove ()
	{
		view.OnClickSignal.RemoveListener(OnClickSignal);
		OpenShopInfo.RemoveListener(OnOpenShopInfo);
		ShopPurchaseSuccessful.RemoveListener(OnPurchaseCompleted);
	}

	private void OnPurchaseCompleted ()
	{
		view.Hide();
	}

	private void OnOpenShopInfo (IAPConfig iapConfig)
	{
		_iapConfig = iapConfig;
		view.SetContent(iapConfig);
		view.Show();
	}

	private void OnClickSignal ()
	{
		// Relies on OnOpenShopInfo having run first, since _iapConfig stays null until then.
		IAPItem item = _iapConfig.IAPItem;
		if (item == IAPItem.UnlockJungle || item == IAPItem.UnlockGrasslands || item == IAPItem.Season1Pass || item == IAPItem.Premium)
		{
			// Detaching before attaching stops repeated clicks from subscribing each handler more
			// than once, which would dispatch the unlock signal repeatedly.
			SignOut();
			MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseCompleted += inAppPurchaseCompleted;
			MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseFailed += inAppPurchaseFailed;
		}
		MonoSingleton<InAppManager>.Instance.Buy(_iapConfig.IAPItem.ToString());
	}

	private void inAppPurchaseCompleted (InAppObject inApp)
	{
		SignOut();
		IAPItem item = inApp.IapItem;
		// For any other item this returns without dispatching.
		if (item != IAPItem.UnlockJungle && item != IAPItem.UnlockGrasslands && item != IAPItem.Season1Pass && item != IAPItem.Premium)
			return;

		int highestSetting = User.profile.HighestSetting;
		UnlockSettingSignal.Dispatch(highestSetting);
	}

	private void inAppPurchaseFailed (InAppObject obj, string message)
	{
		SignOut();
	}

	private void SignOut ()
	{
		MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseCompleted -= inAppPurchaseCompleted;
		MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseFailed -= inAppPurchaseFailed;
	}
}
