/*
 * Reward that adds its Amount of fifty-fifty jokers to the current user's currency and marks that
 * resource for the resource bar; the JokerType field is not read here.
 */
using QuadaTix.Framework;

public class Joker5050Reward : Reward
{
	public JokerType JokerType;

	public Joker5050Reward()
	{
		RewardType = RewardType.Joker5050;
		ResourceTypesOnResourceBar = new[] { ResourceType.FiftyFiftyJoker };
	}

	public override void Execute()
	{
		IncreaseResource(ResourceType.FiftyFiftyJoker, Amount);
	}

	private void IncreaseResource(ResourceType resourceType, int amount)
	{
		MonoSingleton<UserManager>.Instance.currentUser.currency.increase(resourceType, amount);
	}
}
