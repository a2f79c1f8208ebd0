// Stand-in for the Heyzap ads SDK (HeyzapAds, HZIncentivizedAd, HZInterstitialAd): there is no ad network, so no ad is
// available unless a test sets TestAdAvailable; listeners are called at once.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options)
		{
			// No ad network to connect to.
		}

		public static void ShowMediationTestSuite()
		{
			Console.WriteLine("Heyzap: mediation test suite (no ad networks)");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		/// <summary>Test-only: true when the network has a rewarded video for Fetch to load (false by default).</summary>
		public static bool TestAdAvailable;

		static AdDisplayListener listener;
		static bool loaded;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			loaded = TestAdAvailable;
			notify(loaded ? "available" : "fetch_failed");
		}

		public static bool IsAvailable()
		{
			return loaded;
		}

		/// <summary>Plays the fetched video to its end; it must be fetched again before the next show.</summary>
		public static void Show()
		{
			if (!loaded)
			{
				notify("failed");
				return;
			}
			loaded = false;
			notify("show");
			notify("incentivized_result_complete");
			notify("hide");
		}

		static void notify(string adState)
		{
			if (listener != null) listener(adState, "default");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		/// <summary>Test-only: true when the network has an interstitial to show (false by default).</summary>
		public static bool TestAdAvailable;

		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Show()
		{
			if (listener == null) return;
			if (!TestAdAvailable)
			{
				listener("failed", "default");
				return;
			}
			listener("show", "default");
			listener("hide", "default");
		}
	}
}
