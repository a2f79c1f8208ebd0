/*
 * Shows Android review prompts through EtceteraAndroid, setting the button titles before each
 * prompt.
 */
using Prime31;

public class MiscAndroid : MiscEngine
{
	public MiscAndroid()
	{
	}

	public override void askForReview(int launchCount, float hoursBetweenPrompts, string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		EtceteraAndroid.askForReviewSetButtonTitles(remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
		// hoursBetweenPrompts is truncated to int and passed for both interval arguments; for
		// example, 2.9 becomes 2.
		EtceteraAndroid.askForReview(launchCount, (int) (hoursBetweenPrompts), (int) (hoursBetweenPrompts), title, message, false);
	}

	public override void askForReviewNow(string title, string message, string remindMeLaterTitle,
	                                    string dontAskAgainTitle, string rateItTitle)
	{
		EtceteraAndroid.askForReviewSetButtonTitles(remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
		EtceteraAndroid.askForReviewNow(title, message, false);
	}
}
