/*
 * Starts the ad SDK and fetches an incentivized ad, then uses Timer to defer AchievementManager
 * initialisation, passing a value of 1.
 */
using QuadaTix.Framework;
using UnityEngine;

/// <summary>
/// Inits services
/// </summary>
public class InitServicesCommand : global::strange.extensions.command.impl.Command
{
	#region implemented abstract members of Command

	public override void Execute()
	{
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

		Heyzap.HZIncentivizedAd.Fetch();
		
		//Achievements:
		Singleton<Timer>.Instance.Add(1, delegate{
			MonoSingletonView<AchievementManager>.Instance.Init();	
		});
	}

	#endregion


}
