/*
 * Editor asset describing one purchasable item for display: localised headline and description,
 * icon, price text and bought flag.
 */
using ZenveVik.Utils;
using QuadaTix.Framework;
using UnityEngine;

[System.Serializable, CreateAssetMenu(fileName = "NewIAPConfig", menuName = "IAPConfig")]
public class IAPConfig : ScriptableObject
{
    public IAPItem  IAPItem;

    public string   LocaIDHeadline;
    public string   LocaIDDesc;
    public Sprite   Sprite;
    
    private string _headline;
    private string _desc;
    private string _price;
	public bool IsBought;

    /// <summary>
    /// Returns an explicitly set headline, or falls back to the text for LocaIDHeadline while none
    /// is set or the set value is empty.
    /// </summary>
    public string   Headline {
        get
        {
            if(string.IsNullOrEmpty(_headline))
                return TextManager.GetText(LocaIDHeadline);
            return _headline;
        }
        set { _headline = value; }
    }

    /// <summary>
    /// Rebuilt on every read: it loads the text for LocaIDDesc and, for NoAds and the two refresh
    /// packs, passes the matching Config pack amounts to Format; other items keep the raw text.
    /// </summary>
    public string   Desc {
        get
        {
            var desc = TextManager.GetText(LocaIDDesc);
            switch (IAPItem)
            {
                case IAPItem.NoAds:
                    desc = desc.Format(Config.Instance.NoAdsEnergyAmount, Config.Instance.NoAdsLifelineAmount);
                    break;
                case IAPItem.LifelineRefresh:
                    desc = desc.Format(Config.Instance.LifelinepackAmount);
                    break;
                case IAPItem.EnergyRefresh:
                    desc = desc.Format(Config.Instance.EnergypackAmount);
                    break;
            }

            _desc = desc;
            return _desc;
        }
        set { _desc = value; }
    }

    public string   Price {
        get
        {
            // Shows "?" until a non-empty price has been assigned.
            if (string.IsNullOrEmpty(_price))
                return "?";
            return _price;
        }
        set { _price = value; }
    }

    /// <summary>
    /// Only the energy and lifeline refresh packs count as consumable.
    /// </summary>
    public bool     IsConsumable {
        get { return IAPItem == IAPItem.EnergyRefresh || IAPItem == IAPItem.LifelineRefresh; }
    }
}
