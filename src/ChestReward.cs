/*
 * Builds the contents of one chest. For each of the first three slots of the chest's configured
 * slot list, it draws one reward config weighted by percentage, then turns each drawn config into
 * a Reward object looked up by class name. PreConsume must run before any reward's Check is read,
 * because unlock rewards set their result there; Consume then applies every reward.
 */
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;

public class ChestReward
{
	private readonly List<ChestRewardConfig> _rewardConfigs;
	private readonly List<Reward> _rewards;

	public ChestReward(ChestColor chestColor)
	{
		const int rewardCount = 3;

		var slotsList = GetChestConfig(chestColor);

		_rewardConfigs = GetRewardConfigs(rewardCount, slotsList);
		_rewards = CreateRewardObjects(_rewardConfigs);
	}

	private static List<ChestSlotConfig> GetChestConfig(ChestColor chestColor)
	{
		switch (chestColor)
		{
			case ChestColor.Bronze:
				return MonoSingleton<Config>.Instance.BronzeChest;
			case ChestColor.Gold:
				return MonoSingleton<Config>.Instance.GoldChest;
			case ChestColor.Multiplayer:
				return MonoSingleton<Config>.Instance.MultiplayerChest;
			case ChestColor.MultiplayerFriend:
				return MonoSingleton<Config>.Instance.FriendChest;
			default:
				Debug.LogError("No GetChestConfig for ChestColor " + chestColor);
				// Logs the error and returns null, and the constructor passes that value straight
				// to GetRewardConfigs.
				return null;
		}
	}

	private List<ChestRewardConfig> GetRewardConfigs(int count, List<ChestSlotConfig> slotsList)
	{
		var result = new List<ChestRewardConfig>();
		// Slot i supplies reward i, so the slot list needs at least count entries.
		for (int i = 0; i < count; i++)
		{
			ChestRewardConfig rewardToUse = GetRandomReward(slotsList[i].ChestRewardConfigs);
			result.Add(rewardToUse);
		}
		return result;
	}

	private ChestRewardConfig GetRandomReward(List<ChestRewardConfig> rewardsList)
	{
		// Weighted pick: walk the list, adding each Percent to a running total, until the total
		// reaches the roll. For example, with Percents 50, 30, 20 and a roll of 65, the totals are
		// 50 and then 80, so the second config wins.
		int randomResult = Singleton<RandomGenerator>.Instance.Next(1, 101);
		int counter = 0;
		for (int i = 0; i < rewardsList.Count; i++)
		{
			ChestRewardConfig reward = rewardsList[i];
			counter += reward.Percent;

			if (randomResult <= counter)
			{
				return reward;
			}
		}

		// Reached only when the Percents add up to less than the roll, for example a total of 90
		// and a roll of 95; the last entry then covers the remainder.
		return rewardsList[rewardsList.Count - 1];
	}

	private List<Reward> CreateRewardObjects(List<ChestRewardConfig> rewardConfigs)
	{
		var result = new List<Reward>();
		for (int i = 0; i < rewardConfigs.Count; i++)
		{
			var rewardConfig = rewardConfigs[i];

			// RewardType.Avatar becomes AvatarReward, so each reward type needs a Reward subclass
			// with the matching name.
			string rewardClassName = rewardConfig.RewardType + "Reward";
			Reward reward = CodeHelper.CreateInstance<Reward>(rewardClassName);
			if (reward == null)
			{
				Debug.LogError("Can't instantiate an obj for Reward '" + rewardConfig.RewardType + "'");
				// A skipped config leaves _rewards shorter than _rewardConfigs, so positions in
				// the two lists need not match.
				continue;
			}

			reward.Amount = rewardConfig.Amount;
			result.Add(reward);
		}
		
		return result;
	}

	public List<ChestRewardConfig> GetRewardConfigs()
	{
		return _rewardConfigs;
	}

	public List<Reward> GetRewards()
	{
		return _rewards;
	}

	public void Consume()
	{
		for (int i = 0; i < _rewards.Count; i++)
		{
			Reward reward = _rewards[i];
			reward.Execute();
		}
	}

	public void PreConsume()
	{
		for (int i = 0; i < _rewards.Count; i++)
		{
			Reward reward = _rewards[i];
			// Unlock rewards pick and store their item here, so this runs before Consume and
			// before Check is read.
			reward.PreExecute();
		}
	}

	public List<ResourceType> GetResourceTypes()
	{
		List<ResourceType>  result = new List<ResourceType>();
		for (int i = 0; i < _rewards.Count; i++)
		{
			// A reward that sets no resource-bar types leaves this null; types shared by several
			// rewards are added once per reward.
			if (_rewards[i].ResourceTypesOnResourceBar == null)
			{
				continue;
			}

			for (int j = 0; j < _rewards[i].ResourceTypesOnResourceBar.Length; j++)
			{
				ResourceType type = _rewards[i].ResourceTypesOnResourceBar[j];
				result.Add(type);
			}
		}
		return result;
	}

	public List<NotificationType> GetNotificationTypes()
	{
		List<NotificationType> result = new List<NotificationType>();
		for (int i = 0; i < _rewards.Count; i++)
		{
			if (_rewards[i].NotificationType == NotificationType.None)
			{
				continue;
			}
			result.Add(_rewards[i].NotificationType);
		}
		return result;
	}

}
