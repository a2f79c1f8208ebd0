/*
 * Holds the unlock dialog's UI: Unlock and Buy buttons, a speech bubble and texts. Its Click
 * methods relay button presses into signals the mediator handles, and its setters fill localized
 * texts.
 */
using ZenveVik.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class UnlockSettingView : BaseView<UnlockSettingView>
{
    public GameObject UnlockButton;
    public GameObject BuyButton;

    public GameObject Speechbubble;

    public Text StarAmount;

    public Text TutorialText;

	public Signal OnClickUnlock = new Signal();
	public Signal OnClickBuy = new Signal();
	public Signal OnClickClose = new Signal();

    /// <summary>
    /// True shows Unlock and hides Buy and the bubble; false does the reverse.
    /// </summary>
    public void ShowUnlockOrBuy(bool isUnlocked)
    {
        UnlockButton.SetActive(isUnlocked);
        BuyButton.SetActive(!isUnlocked);

        Speechbubble.SetActive(!isUnlocked);
    }

    /// <summary>
    /// The mediator passes levels here; the current value fills the first format slot and the
    /// needed value the second. ShowUnlockOrBuy runs afterwards and sets the bubble again.
    /// </summary>
    public void SetNeededStarAmount(string locaID, int neededStarAmount, int currentStarAmount)
    {
        Speechbubble.SetActive(false);
        string localizedText = TextManager.GetText(locaID);
        localizedText = StringUtils.Format(localizedText, currentStarAmount, neededStarAmount);
        TutorialText.text = localizedText;
        StarAmount.text = neededStarAmount.ToString();
    }

    public void ClickUnlock()
    {
        OnClickUnlock.Dispatch();
    }

    public void ClickBuy()
    {
        OnClickBuy.Dispatch();
    }

    public void ClickClose()
    {
        OnClickClose.Dispatch();
    }

	/// <summary>
	/// The price fills the localized UnlockPrice text on the Buy button's Text child.
	/// </summary>
	public void SetBuyButtonText(string price)
	{
		string locaid = "UnlockPrice";
		string localizedText = TextManager.GetText(locaid);
		localizedText = StringUtils.Format(localizedText, price);
		BuyButton.transform.Find("Text").GetComponent<Text>().text = localizedText;
	}
}
