/*
 * Shows the no-energy tutorial the first time StartTutorialNoEnergy fires. A stored key in
 * DataManagement serves as the once-only flag. The view's show and hide handlers are empty.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialNoEnergyMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialNoEnergyView view { get; set; }

	[Inject]
	public StartTutorialNoEnergy StartTutorialNoEnergy { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		StartTutorialNoEnergy.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		StartTutorialNoEnergy.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialNoEnergy))
			return;

		// The key is written before Show, so later triggers return at the check above.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNoEnergy, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
