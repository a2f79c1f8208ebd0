/*
 * Singleton that forwards review and badge calls to an engine chosen by build type, with the
 * editor always using the default engine.
 */
using QuadaTix.Framework;
using UnityEngine;

public class MiscLibrary : MonoSingleton<MiscLibrary>
{
	/// <summary>
	/// Initialised here so calls made before init reach no-op methods instead of a null engine.
	/// </summary>
	public MiscEngine engine = new MiscEngineDefault();

	public void init()
	{

		switch (GeneralConfig.buildType)
		{
			case (GeneralConfig.BUILD_TYPE.STANDALONE):
				engine = new MiscEngineDefault();
				break;

			case (GeneralConfig.BUILD_TYPE.ANDROID):
				engine = new MiscAndroid();
				break;

			case (GeneralConfig.BUILD_TYPE.IOS):
				engine = new MiscIOS();
				break;

			default:
				engine = new MiscEngineDefault();
				break;
		}

		// Applied after the switch, so the editor ignores the build type.
		if (Application.isEditor)
		{
			engine = new MiscEngineDefault();
		}
	}

	public void askForReview(int launchCount, float hoursBetweenPrompts, string title, string message, string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
	{
		engine.askForReview(launchCount,  hoursBetweenPrompts,  title,  message,  remindMeLaterTitle,  dontAskAgainTitle,  rateItTitle);
	}

	public void askForReviewNow(string title, string message, string remindMeLaterTitle,
	                            string dontAskAgainTitle, string rateItTitle)
	{
		engine.askForReviewNow(title, message, remindMeLaterTitle, dontAskAgainTitle, rateItTitle);
	}

	public void incrementBadgeCount()
	{
		engine.incrementBadgeCount();
	}

	public void resetBagdeCount()
	{
		engine.resetBagdeCount();
	}
}
