/// <summary>
/// Base class for chest rewards: PreExecute and Execute do nothing and Check returns true unless a
/// subclass overrides them.
/// </summary>
public abstract class Reward
{
	public RewardType RewardType;
	public ResourceType[] ResourceTypesOnResourceBar;
	public NotificationType NotificationType;
	public int Amount;

	public virtual void Execute()
	{

	}

	public virtual void PreExecute()
	{
		
	}

	public virtual bool Check()
	{
		return true;
	}
}
