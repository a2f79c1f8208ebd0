/*
 * Runs the unlock dialog for a locked setting. Opening it stores the setting ID, shows the view,
 * disables camera input, and offers either a free Unlock button, when the user's level is high
 * enough or the setting is already reached, or a Buy button with price and level hint. A free
 * unlock or a completed, matching purchase dispatches UnlockSettingSignal with the stored ID.
 * Purchase callbacks are attached on each Buy click and detached after success or failure, or on
 * destroy.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;


public class UnlockSettingMediator : Mediator
{
    /// <summary>
    /// The 1-based setting ID of the open dialog, read later by the click and purchase handlers.
    /// </summary>
    private int _settingId;

    [Inject]
    public UnlockSettingView view { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public OpenSettingLockSignal OpenSettingLockSignal { get; set; }

    [Inject]
    public UnlockSettingSignal UnlockSettingSignal { get; set; }

    /// <summary>
    /// Any exception while reaching the purchase library during teardown is swallowed.
    /// </summary>
    private void OnDestroy()
    {
        try
        {
            MonoSingletonView<InAppLibrary>.Instance.engine.onInAppPurchaseCompleted -= inAppPurchaseCompleted;
            MonoSingletonView<InAppLibrary>.Instance.engine.onInAppPurchaseFailed -= inAppPurchaseFailed;
        }
        catch (System.Exception) { }
    }

    public override void OnRegister()
	{
	    view.OnClickUnlock.AddListener(OnClickUnlock);
	    view.OnClickBuy.AddListener(OnClickBuy);
        view.OnClickClose.AddListener(OnClickClose);
        OpenSettingLockSignal.AddListener(OnOpenSettingLockLayer);
    }

    public override void OnRemove()
	{
        view.OnClickUnlock.RemoveListener(OnClickUnlock);
        view.OnClickBuy.RemoveListener(OnClickBuy);
        view.OnClickClose.RemoveListener(OnClickClose);
        OpenSettingLockSignal.RemoveListener(OnOpenSettingLockLayer);
    }

    private void OnClickClose()
    {
        // Re-enables the camera input that opening the dialog disabled.
        CamConfig.SetEnable(true);
    }

    private void OnOpenSettingLockLayer(int settingId)
    {
        _settingId = settingId;

        view.Show();

        CamConfig.SetEnable(false);

        // Config.Settings is 0-based, so setting 3 checks Settings[2].NeededLevel against the
        // user's level.
        bool showUnlockButton =
             CanUnlockSetting(_settingId - 1)
            || User.profile.HighestSetting >= _settingId;

        string speechBubbleLocaID = "UnlockSettingGuide";
        if (!showUnlockButton)
        {
            IAPItem item = GetIAP();
            InAppObject obj = InAppConfig.getInApp(item);
            string price = obj.getPrice();

            view.SetBuyButtonText(price);


            // The Season 1 pass uses its own guide text key.
            if (item == IAPItem.Season1Pass)
            {
                speechBubbleLocaID = "UnlockSettingGuideSeason1Pass";
            }
            // The guide text receives the needed level and the user's current level.
            view.SetNeededStarAmount(
                speechBubbleLocaID,
                Config.Instance.Settings[_settingId - 1].NeededLevel,
                User.profile.GetLevel()
                );

        }

        view.ShowUnlockOrBuy(showUnlockButton);
    }

    /// <summary>
    /// Takes a 0-based index into Config.Settings, unlike the 1-based setting IDs.
    /// </summary>
    public bool CanUnlockSetting(int settingIndex)
    {
        if (User.profile.GetLevel() >= Config.Instance.Settings[settingIndex].NeededLevel)
            return true;

        return false;
    }

    private void OnClickUnlock()
    {
        UnlockSettingSignal.Dispatch(_settingId);
    }

    private void OnClickBuy()
    {
        IAPItem item = GetIAP();
        // Detaching before attaching keeps repeated Buy clicks from adding the handlers twice;
        // removing a delegate that is not attached does nothing.
        MonoSingletonView<InAppLibrary>.Instance.engine.onInAppPurchaseCompleted -= inAppPurchaseCompleted;
        MonoSingletonView<InAppLibrary>.Instance.engine.onInAppPurchaseFailed -= inAppPurchaseFailed;
        MonoSingletonView<InAppLibrary>.Instance.engine.onInAppPurchaseCompleted += inAppPurchaseCompleted;
        MonoSingletonView<InAppLibrary>.Instance.engine.onInAppPurchaseFailed += inAppPurchaseFailed;
        MonoSingleton<InAppManager>.Instance.Buy(item.ToString());
    }

    /// <summary>
    /// HighestSetting 1 with target 3 buys the Season 1 pass, HighestSetting 1 otherwise buys the
    /// jungle unlock, and any other value buys the grasslands unlock.
    /// </summary>
    private IAPItem GetIAP()
    {
        int highestUnlockedSetting = User.profile.HighestSetting;
        if (highestUnlockedSetting == 1 && _settingId == 3)
        {
            return IAPItem.Season1Pass;
        }
        else if (highestUnlockedSetting == 1)
        {
            return IAPItem.UnlockJungle;
        }
        else
        {
            return IAPItem.UnlockGrasslands;
        }
    }

    /// <summary>
    /// The purchased object is not inspected; the user's inventory must instead hold an item
    /// matching the current highest setting. Otherwise an error shows and the return skips SignOut,
    /// so the handlers stay attached.
    /// </summary>
    private void inAppPurchaseCompleted(InAppObject obj)
    {
        bool itemIsFromCorrectSetting = false;

        if (User.profile.HighestSetting == 1
            && (User.InApp.HasItem(IAPItem.UnlockJungle) || User.InApp.HasItem(IAPItem.Season1Pass)))
        {
            itemIsFromCorrectSetting = true;
        }

        if (User.profile.HighestSetting == 2
            && User.InApp.HasItem(IAPItem.UnlockGrasslands))
        {
            itemIsFromCorrectSetting = true;
        }

        if (!itemIsFromCorrectSetting)
        {
            ShowCheatedPayment();
            return;
        }

        UnlockSettingSignal.Dispatch(_settingId);
        SignOut();
    }

    /// <summary>
    /// Shows a localized error with a single OK button.
    /// </summary>
    private void ShowCheatedPayment()
    {
        string locaKey = "IAPCheatedPaymentOrValidationServerDown";

        string localizedText = TextManager.GetText(locaKey);

        ErrorCustom errorMsg = new ErrorCustom(localizedText);
        ServerInfoBehaviourOk ok = new ServerInfoBehaviourOk();

        MonoSingleton<ServerInfoView>.Instance.showError(errorMsg,
            new List<ServerInfoBehaviour> { ok });
    }

    private void SignOut()
    {
        MonoSingletonView<InAppLibrary>.Instance.engine.
            onInAppPurchaseCompleted -= inAppPurchaseCompleted;

        MonoSingletonView<InAppLibrary>.Instance.engine.
            onInAppPurchaseFailed -= inAppPurchaseFailed;
    }

    /// <summary>
    /// A failed purchase only detaches the handlers and shows nothing.
    /// </summary>
    private void inAppPurchaseFailed(InAppObject obj, string message)
    {
        SignOut();
    }
}
