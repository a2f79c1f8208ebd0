using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using QuadaTix.Framework;

/// <summary>
/// Increases the user's energy every second
/// </summary>
public sealed class IncreaseUserEnergyCommand : Command
{	

	[Inject]
	public UserUpdatedEnergyAmountSignal UserUpdatedEnergyAmountSignal{ get; set; }

	[Inject]
	public UserUpdatedEnergyProgressSignal UserUpdatedEnergyProgressSignal{ get; set; }

	#region Base

	public override void Execute()
	{
		MonoSingleton<CoroutineManager>.Instance.AddCoroutine(EnergyTimer());
	}

	#endregion

	public IEnumerator EnergyTimer()
	{
		// Waits one frame and then one second before the first tick, so the first gain comes at
		// least a second after start.
		yield return 0;
		yield return new WaitForSeconds(1);

		while (true) {

			// Nothing happens while no user is logged in, but the loop keeps running and picks the
			// user up once one exists.
			if (MonoSingleton<UserManager>.Instance.currentUser != null)
			{
				var profile = MonoSingleton<UserManager>.Instance.currentUser.profile;

				bool updateEnergyAmount = false;

				//Increase energy amount:
				if (profile.SpEnergy != null && 
					!profile.SpEnergy.IsMaxedOut() &&
					profile.SpEnergy.AddTime1Second() == 0){						

					updateEnergyAmount = true;
				}

				//Update the little progress bar every second
				UserUpdatedEnergyProgressSignal.Dispatch();

				if (updateEnergyAmount){

					//Update the big number of energy that you have
					UserUpdatedEnergyAmountSignal.Dispatch();
				}
			}

			yield return new WaitForSeconds(1);
		}
	}
}
