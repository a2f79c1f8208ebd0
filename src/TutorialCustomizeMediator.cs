/*
 * Shows the customizing tutorial the first time OpenCustomizingSignal fires. A stored key in
 * DataManagement serves as the once-only flag. The view's show and hide handlers are empty.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialCustomizeMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialCustomizeView view { get; set; }

	[Inject]
	public OpenCustomizingSignal OpenCustomizingSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		OpenCustomizingSignal.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		OpenCustomizingSignal.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialCustomizing))
			return;

		// The key is stored before Show, so later openings return at the check above.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialCustomizing, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
