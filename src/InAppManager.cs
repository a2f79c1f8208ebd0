using System.Collections.Generic;
using QuadaTix.Framework;

/// <summary>
/// Buys and restores store items through InAppLibrary. A bought or restored item is checked by the
/// server, then the result popup shows and the unlocks run.
/// </summary>
public class InAppManager : MonoSingleton<InAppManager>
{
	/// <summary>
	/// The library starts here, as callers use its engine before their first purchase.
	/// </summary>
	private void Start()
	{
		InAppLibrary library = MonoSingletonView<InAppLibrary>.Instance;
		library.onInAppPurchaseCompleted += inApp => Validate(inApp, ErrorInApp.PURCHASE_SUCCEEDED);
		library.onInAppPurchaseFailed += (inApp, message) => ShowPopup(ErrorInApp.PURCHASE_FAILED);
		library.onInAppRestored += OnRestored;
		library.Init();
	}

	public void Buy(string iapItemName)
	{
		MonoSingletonView<InAppLibrary>.Instance.purchaseProduct(InAppConfig.getInApp(iapItemName));
	}

	public void restore()
	{
		InAppLibrary library = MonoSingletonView<InAppLibrary>.Instance;
		if (!library.canRestoreInApps() || !library.engine.hasInAppToRestore())
		{
			ShowPopup(ErrorInApp.RESTORE_FAILED);
			return;
		}
		library.restoreInApps();
	}

	/// <summary>
	/// The library adds purchased items to the user, but not restored ones.
	/// </summary>
	private void OnRestored(InAppObject inApp)
	{
		UserInApp userInApp = MonoSingleton<UserManager>.Instance.currentUser.inApp;
		if (!userInApp.HasItem(inApp.id))
		{
			userInApp.Add(inApp.id);
		}
		Validate(inApp, ErrorInApp.RESTORE_SUCCEEDED);
	}

	/// <summary>
	/// The server answers with the user holding the item; its errors show through the task.
	/// </summary>
	private void Validate(InAppObject inApp, string popupName)
	{
		var task = new TaskAccountInAppGet(inApp);
		task.onTaskSucceeded += sender =>
		{
			MonoSingleton<UserManager>.Instance.setCurrentUser(task.request.user);
			ShowPopup(popupName);
			MonoSingletonView<InAppLibrary>.Instance.TriggerAfterPurchaseUpdate();
		};
		task.execute();
	}

	private void ShowPopup(string name)
	{
		MonoSingleton<ServerInfoView>.Instance.showError(new ErrorInApp(name), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
	}

	/// <summary>
	/// Sends the item id and the store's receipt (ValidationData).
	/// </summary>
	private class TaskAccountInAppGet : TaskSecure<RestRequestAccountInAppGet, ErrorRequestAccountInApp>
	{
		private readonly InAppObject inApp;

		public TaskAccountInAppGet(InAppObject _inApp)
		{
			inApp = _inApp;
		}

		protected override void doTask()
		{
			base.doTask();

			request.addField("inappID", inApp.id);
			request.addFields(inApp.ValidationData);
			setupRequest();
			request.execute();
		}
	}
}
