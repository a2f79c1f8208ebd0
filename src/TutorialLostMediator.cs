/*
 * Shows the lost tutorial on StartTutorialLost unless its key is stored. It hides the tutorial
 * whenever the single-player game closes or the start-game layer opens. Unlike the sibling
 * tutorials, the key is written in OnShow, once the view reports that it is shown, rather than
 * when the show is requested.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialLostMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialLostView view { get; set; }

	[Inject]
	public StartTutorialLost StartTutorialLostSignal { get; set; }

	[Inject]
	public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

	[Inject]
	public OpenStartGameLayerSignal OpenStartGameLayerSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		StartTutorialLostSignal.AddListener(StartTutorial);
		CloseSingleplayerGameSignal.AddListener(EndTutorial);
		OpenStartGameLayerSignal.AddListener(EndTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		StartTutorialLostSignal.RemoveListener(StartTutorial);
		CloseSingleplayerGameSignal.RemoveListener(EndTutorial);
		OpenStartGameLayerSignal.RemoveListener(EndTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialLost))
			return;

		view.Show();
	}

	private void EndTutorial ()
	{
		// Runs on every close or start-layer signal, whether or not the view is currently showing.
		view.Hide();
	}

	private void OnShow ()
	{
		// Guards against writing the key again if the view is shown more than once.
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialLost))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialLost, 1);
	}

	private void OnHide () { }
}
