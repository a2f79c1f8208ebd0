/// <summary>
/// Base for the platform extras: review prompts and badge counts are all virtual no-ops.
/// MiscLibrary calls through it, so on a platform that overrides nothing these calls do nothing.
/// </summary>
public class MiscEngine
{
	public MiscEngine()
	{
	}

	public virtual void askForReview(int launchCount, float hoursBetweenPrompts, string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
	}

	public virtual void askForReviewNow(string title, string message, string remindMeLaterTitle,
	                                    string dontAskAgainTitle, string rateItTitle)
	{
	}

	public virtual void incrementBadgeCount()
	{
	}

	public virtual void resetBagdeCount()
	{
	}

}
