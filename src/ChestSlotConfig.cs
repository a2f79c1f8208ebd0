/*
 * Serializable group of possible rewards for one chest slot.
 */
using System.Collections.Generic;

[System.Serializable]
public class ChestSlotConfig
{
    public List<ChestRewardConfig> ChestRewardConfigs;
}
