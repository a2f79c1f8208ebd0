// Stand-in for Prime31's Etcetera plugin for Android (EtceteraAndroid): the review prompt is only logged.
using System;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void askForReviewSetButtonTitles(string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
		{
			Console.WriteLine("EtceteraAndroid: review buttons " + remindMeLaterTitle + " / " + dontAskAgainTitle + " / " + rateItTitle);
		}

		/// <summary>
		/// This only logs, unlike the plugin, which counts launches and hours and then shows a
		/// rating dialog.
		/// </summary>
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
		{
			Console.WriteLine("EtceteraAndroid: review after " + launchesUntilPrompt + " launches: " + title);
		}

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
		{
			Console.WriteLine("EtceteraAndroid: review now: " + title);
		}
	}
}
