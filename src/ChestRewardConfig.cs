/// <summary>
/// One weighted chest reward: type, percent share and amount, defaulting to one.
/// </summary>
[System.Serializable]
public class ChestRewardConfig
{
    public RewardType   RewardType;
    public int Percent;
    
    public int          Amount = 1;
}
