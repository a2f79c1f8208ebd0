/// <summary>
/// Items numbered 0 to 6 with no None member, so the default value is EnergyRefresh.
/// </summary>
public enum IAPItem
{
    EnergyRefresh,
    LifelineRefresh,
    Premium,
    Season1Pass,
    NoAds,
    UnlockJungle,
    UnlockGrasslands
}
