/*
 * Reward that adds its Amount of time-increase jokers to the current user's currency and marks
 * that resource for the resource bar; the JokerType field is not read here.
 */
using QuadaTix.Framework;

public class JokerTimerReward : Reward
{
	public JokerType JokerType;

	public JokerTimerReward()
	{
		RewardType = RewardType.JokerTimer;
		ResourceTypesOnResourceBar = new[] { ResourceType.IncreaseTimeJoker };
	}

	public override void Execute()
	{
		IncreaseResource(ResourceType.IncreaseTimeJoker, Amount);
	}

	private void IncreaseResource(ResourceType resourceType, int amount)
	{
		MonoSingleton<UserManager>.Instance.currentUser.currency.increase(resourceType, amount);
	}
}
