/*
 * Reward whose resource type is drawn at random when it is constructed; executing it increases
 * that resource by Amount for the current user.
 */
using QuadaTix.Framework;

public class ResourceReward : Reward
{
	public ResourceType ResourceType { get; private set; }

	public ResourceReward()
	{
		RewardType = RewardType.Resource;
		ResourceType = UserCurrency.GetRandomResourceType();
	}

	public override void Execute()
	{
		MonoSingleton<UserManager>.Instance.currentUser.currency.increase(ResourceType, base.Amount);
	}
}
