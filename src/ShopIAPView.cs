/*
 * Shows one shop entry from its IAPConfig: headline, image, price and a bought overlay. Clicking
 * the entry's own Button dispatches OnClickInfo with that config.
 */
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopIAPView : BaseView<ShopIAPView>
{
    public Text Headline;
    public Text Price;
    public Image Image;
    public GameObject Bought;

    public IAPConfig IAPConfig;

    public Signal<IAPConfig>
        OnClickInfo = new Signal<IAPConfig>();

    /// <summary>
    /// base.Start runs first; then the click listener is added and the entry is drawn once from the
    /// config's current values.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        InitButton();
        UpdateUI();
    }

    private void InitButton()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickInfo.Dispatch(IAPConfig);
        });
    }

    public void UpdateUI()
    {
        bool hasPremium = false;
        if (MonoSingleton<UserManager>.Instance.currentUser != null)
        {
            hasPremium = MonoSingleton<UserManager>.Instance.currentUser.profile.HasPremium();
        }
        
        Headline.text = IAPConfig.Headline;
        Image.sprite = IAPConfig.Sprite;
        Price.text = IAPConfig.Price;
        // The overlay shows when the current user has premium, or when the item is bought and not
        // consumable. A bought consumable with no premium stays unmarked. With no current user,
        // premium counts as false.
        Bought.SetActive(hasPremium || (IAPConfig.IsBought && !IAPConfig.IsConsumable));
        Bought.GetComponent<Image>().sprite = Image.sprite;
    }
}
