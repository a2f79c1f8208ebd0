/*
 * Debug panel of buttons that edit the current user and the time scale. Resources and challenges
 * change locally and are then saved through UserService.UpdateUser. A G key press toggles the
 * panel when the debug flag is set.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using QuadaTix.Framework;

public class GodModeView : BaseView<GodModeView>
{
	[Inject] public ICurrentUserModel User { get; set; }
	[Inject] public IUserService UserService { get; set; }
	[Inject] public UserUpdatedResourcesSignal ResourcesUpdatedSignal { get; set; }

	internal Signal LockAllSignal = new Signal();
	internal Signal AdTestSignal = new Signal();
	public Signal TriggerSpawnOrbsSignal = new Signal();

	protected override void Start ()
	{      
		base.Start();

		if (InitManager.StaticDebug)
		{
			Inputs.Instance.OnKeyDown += OnKeyDown;
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
		// This is the same check as in Start, so the key handler is removed only where it was
		// added, as long as the flag does not change in between.
		if (InitManager.StaticDebug)
		{
			Inputs.Instance.OnKeyDown -= OnKeyDown;
		}
	}

  	private void OnKeyDown()
  	{
    	if (Input.GetKeyDown(KeyCode.G))
    	{
      		Toggle();
    	}
  	}

	public void OnClearSaveGame()
	{
		// Resets the stored data, then forces a save so the cleared state persists.
		DataManagement.Instance.Reset();
		DataManagement.Instance.ForceSaving();
	}

	public void ClickLockAll()
	{
		Debug.Log("ClickLockAll");
		
		User.challenges.Clear();
		var task = UserService.UpdateUser();
		// LockAllSignal fires only after the user update succeeds; the mediator relays it as
		// DebugLockAllSignal.
		task.onTaskSucceeded += (Task sender) => {
			LockAllSignal.Dispatch();
		};
	}

	public void ClickIncreaseResources()
	{
		foreach (ResourceType resourceType in Enum.GetValues(typeof(ResourceType)))
		{
			User.currency.increase(resourceType, 10);
		}
		// The update is not awaited; the resources signal fires at once.
		UserService.UpdateUser();
		ResourcesUpdatedSignal.Dispatch();
	}

	public void ClickDecreaseResources()
	{
		foreach (ResourceType resourceType in Enum.GetValues(typeof(ResourceType)))
		{
			User.currency.reset(resourceType);
		}
		UserService.UpdateUser();
		ResourcesUpdatedSignal.Dispatch();
	}

	public void ClickFasterTime()
	{
		// Repeated presses compound: 1, 2, 4; the slower button gives 0.5, then 0.25.
		Time.timeScale *= 2f;
	}

	public void ClickSlowerTime()
	{
		Time.timeScale /= 2f;
	}

	public void ClickAdTest()
	{
		AdTestSignal.Dispatch();
	}

	public void ClickBuyItem1()
	{
		Debug.Log("BuyItem1");
	}

	public void ClickBuyItem2()
	{
		Debug.Log("BuyItem2");
	}

	public void ClickBuyItem3()
	{
		Debug.Log("BuyItem3");
	}

	public void ClickBuyItem4()
	{
		Debug.Log("BuyItem4");
	}

	public void ClickBuyItem5()
	{
		Debug.Log("BuyItem5");
	}

	public void ClickRestore()
	{
		Debug.Log("Restore");
		InAppManager.Instance.restore();
	}
}
