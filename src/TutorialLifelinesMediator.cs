/*
 * Shows the lifelines tutorial once, on StartTutorialLifelines, and holds the timer while it is
 * open. The view's show signal dispatches StopTimerSignal and its hide signal dispatches
 * StartTimerSignal.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialLifelinesMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialLifelinesView view { get; set; }

	[Inject]
	public StartTutorialLifelines StartTutorialLifelines { get; set; }

	[Inject]
	public StartTimerSignal StartTimerSignal { get; set; }

	[Inject]
	public StopTimerSignal StopTimerSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		StartTutorialLifelines.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		StartTutorialLifelines.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialLifelines))
			return;

		// The flag is written before the view shows, so a second trigger returns at the check
		// above.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialLifelines, "1");
		view.Show();
	}

	private void OnShow ()
	{
		// The timer is stopped when the view reports it is shown, not when StartTutorial asks for
		// it.
		StopTimerSignal.Dispatch();
	}

	private void OnHide ()
	{
		StartTimerSignal.Dispatch();
	}
}
