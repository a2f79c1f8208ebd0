/*
 * Reward that adds its Amount to the current user's single-player energy and marks that resource
 * for the resource bar.
 */
using QuadaTix.Framework;
using UnityEngine;

public class EnergyReward : Reward
{
	public EnergyReward()
	{
		RewardType = RewardType.Energy;
		ResourceTypesOnResourceBar = new[] { ResourceType.SpEnergy };
	}

	public override void Execute()
	{
		MonoSingleton<UserManager>.Instance.currentUser.currency.increase(ResourceType.SpEnergy, Amount);
	}
}
