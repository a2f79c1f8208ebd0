/*
 * Static catalogue of the in-app products, each built by chaining setters that give its item type,
 * store ids, consumable flag and default price text. Lookups find a product by item type or by any
 * of its ids. Every lookup scans the list in order, returns the first match, and returns a fresh
 * default InAppObject instead of null on a miss.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppConfig {

    /// <summary>
    /// Seven products: the two refresh packs are consumable and the rest are not, and Premium sets
    /// no separate iOS default price.
    /// </summary>
    public static List<InAppObject> InApps
        = new List<InAppObject>
    {
        new InAppEnergyRefresh()
            .setId(IAPItem.EnergyRefresh)
            .setAndroidId("energy_refresh")
            .setIosId("evledex_energy_refresh1")
            .setIsConsumable(true)
            .setDefaultPrice("1.99€")
            .setDefaultPriceIOS("2.29€"),

        new InAppLifelineRefresh()
            .setId(IAPItem.LifelineRefresh)
            .setAndroidId("lifeline_refresh")
            .setIosId("evledex_lifeline_refresh1")
            .setIsConsumable(true)
            .setDefaultPrice("1.99€")
            .setDefaultPriceIOS("2.29€"),

        new InAppPremium()
            .setId(IAPItem.Premium)
            .setAndroidId("premium_pack")
            .setIosId("evledex_premium_pack1")
            .setIsConsumable(false)
            .setDefaultPrice("9.99€"),

        new InAppSeason1Pass()
            .setId(IAPItem.Season1Pass)
            .setAndroidId("season1_pass")
            .setIosId("evledex_season1_pass1")
            .setIsConsumable(false)
            .setDefaultPrice("4.99€")
            .setDefaultPriceIOS("4.49€"),

        new InAppNoAds()
            .setId(IAPItem.NoAds)
            .setAndroidId("noads")
            .setIosId("evledex_noads1")
            .setIsConsumable(false)
            .setDefaultPrice("1.99€")
            .setDefaultPriceIOS("2.29€"),

        new InAppUnlockJungle()
            .setId(IAPItem.UnlockJungle)
            .setAndroidId("unlock_jungle")
            .setIosId("evledex_unlock_jungle1")
            .setIsConsumable(false)
            .setDefaultPrice("2.99€")
            .setDefaultPriceIOS("3.49€"),

        new InAppUnlockGrasslands()
            .setId(IAPItem.UnlockGrasslands)
            .setAndroidId("unlock_grasslands")
            .setIosId("evledex_unlock_grasslands1")
            .setIsConsumable(false)
            .setDefaultPrice("2.99€")
            .setDefaultPriceIOS("3.49€")
    };

    public static string            ANDROID_PUBLIC_KEY                   = "<ANDROID_LICENSE_PUBLIC_KEY>";	
	
    /// <summary>
    /// Compares the argument against each product's id field, in list order.
    /// </summary>
    public static InAppObject getInApp(string id) {
        foreach (InAppObject a in InApps) {
            if (a.id == id) {
                return a;
            }
        }
        return new InAppObject();
    }

    /// <summary>
    /// Matches on IapItem; a miss returns a new, default object, so check its fields rather than
    /// testing for null.
    /// </summary>
    public static InAppObject getInApp(IAPItem iapItem)
    {
        foreach (InAppObject a in InApps)
        {
            if (a.IapItem == iapItem)
            {
                return a;
            }
        }
        return new InAppObject();
    }

    /// <summary>
    /// Maps an App Store product id back to its catalogue entry.
    /// </summary>
    public static InAppObject getInAppWithIOSId(string id) {
        foreach (InAppObject a in InApps) {
            if (a.iosId == id) {
                return a;
            }
        }
        return new InAppObject();
    }

    /// <summary>
    /// Same lookup for Android store ids, e.g. "lifeline_refresh" returns the lifeline refresh
    /// pack.
    /// </summary>
    public static InAppObject getInAppWithAndroidId(string id) {
        foreach (InAppObject a in InApps) {
            if (a.androidId == id) {
                return a;
            }
        }
        return new InAppObject();
    }
}
