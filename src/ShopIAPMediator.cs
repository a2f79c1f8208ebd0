/*
 * Keeps one shop entry's IAPConfig up to date. Once store products arrive it copies in the
 * formatted price, and after a purchase or login it recomputes IsBought from the user's in-app
 * items. Each change is followed by view.UpdateUI, while a language change only redraws. Clicking
 * the entry forwards its config through OpenShopInfo.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class ShopIAPMediator : Mediator
{
    [Inject]
    public ShopIAPView view { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public ShopRequestProductsCompleted ShopRequestProductsCompleted { get; set; }

    [Inject]
    public ShopPurchaseSuccessful ShopPurchaseSuccessful { get; set; }

    [Inject]
    public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

    [Inject]
    public OpenShopInfo OpenShopInfo { get; set; }

    public override void OnRegister()
    {
        view.OnClickInfo.AddListener(OnClickInfo);
        ShopRequestProductsCompleted.AddListener(OnCompleted);
        ShopPurchaseSuccessful.AddListener(OnPurchaseCompleted);
        LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
        MonoSingleton<TextManager>.Instance.onChangeLanguage += ChangedLanguage;
    }

    public override void OnRemove()
    {
        view.OnClickInfo.RemoveListener(OnClickInfo);
        ShopRequestProductsCompleted.RemoveListener(OnCompleted);
        ShopPurchaseSuccessful.RemoveListener(OnPurchaseCompleted);
        LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
        MonoSingleton<TextManager>.Instance.onChangeLanguage -= ChangedLanguage;
    }

    private void OnCompleted()
    {
        // Entries with no matching InAppConfig item keep their current price and are not redrawn.
        InAppObject inAppInfo = InAppConfig.InApps.Find(x => x.IapItem == view.IAPConfig.IAPItem);
        if (inAppInfo == null)
        {
            return;
        }
        
        view.IAPConfig.Price = inAppInfo.product.formattedPrice;
        view.UpdateUI();
    }

    private void OnPurchaseCompleted()
    {
        CheckIfBought();
        view.UpdateUI();
    }

    private void OnClickInfo(IAPConfig iapConfig)
    {
        OpenShopInfo.Dispatch(iapConfig);
    }

    private void OnLoginSuccessful()
    {
        CheckIfBought();
        view.UpdateUI();
    }

    /// <summary>
    /// Season1Pass also counts as owned once the profile's HighestSetting reaches 3. With
    /// HighestSetting 3 and no purchase, IsBought becomes true; with 2 it stays false. The result
    /// is written onto the view's IAPConfig, which UpdateUI reads.
    /// </summary>
    private void CheckIfBought()
    {
        bool hasInApp = User.InApp.HasItem(view.IAPConfig.IAPItem);
        if (hasInApp == false && view.IAPConfig.IAPItem == IAPItem.Season1Pass)
        {
            if (User.profile.HighestSetting >= 3)
            {
                hasInApp = true;
            }
        }
        
        view.IAPConfig.IsBought = hasInApp;
    }

    private void ChangedLanguage()
    {
        view.UpdateUI();
    }
}
