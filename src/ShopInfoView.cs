/*
 * Fills a shop item's panel from an IAPConfig and passes buy clicks on through OnClickSignal;
 * SetContent shows either the buy button or the bought marker, never both.
 */
using ZenveVik.Utils;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoView : BaseView<ShopInfoView>
{
	// Fields
	public Signal OnClickSignal = new Signal();
	public Text HeadlineText;
	public Text DescText;
	public Text PriceText;
	public Image Image;
	public GameObject Bought;
	public GameObject BuyButton;

	// Methods
	public void SetContent (IAPConfig iapConfig)
	{
		bool hasPremium = MonoSingleton<UserManager>.Instance.currentUser.profile.HasPremium();
		string price = StringUtils.Format(TextManager.GetText("shopinfo_buy_button"), new object[] { iapConfig.Price });
		HeadlineText.text = iapConfig.Headline;
		DescText.text = iapConfig.Desc;
		PriceText.text = price;
		Image.sprite = iapConfig.Sprite;
		// A bought consumable isn't owned, so it stays buyable, while premium hides the buy button
		// for every item. Example: bought, consumable and no premium give owned false and canBuy
		// true.
		bool owned = iapConfig.IsBought && !iapConfig.IsConsumable;
		bool canBuy = !hasPremium && !owned;
		BuyButton.SetActive(canBuy);
		Bought.SetActive(!canBuy);
	}

	public void ClickBuy ()
	{
		OnClickSignal.Dispatch();
	}
}
