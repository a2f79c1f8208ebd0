/*
 * Shows the fifty-fifty joker tutorial once, when its timer trigger fires, and stops the game
 * while it is open. Closing the tutorial starts the game again. Ending the single-player game
 * hides the view.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialFifty01Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialFifty01View view { get; set; }

	[Inject]
	public TimerTriggerFiftyFiftyTutorial TimerTriggerFiftyFiftyTutorial { get; set; }

	[Inject]
	public EndSingleplayerGameSignal EndSingleplayerGameSignal { get; set; }

	[Inject]
	public StopGameSignal StopGame { get; set; }

	[Inject]
	public StartGameSignal StartGame { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnCloseSiganl.AddListener(OnClose);
		TimerTriggerFiftyFiftyTutorial.AddListener(OnShow);
		EndSingleplayerGameSignal.AddListener(Hide);
	}

	public override void OnRemove ()
	{
		view.OnCloseSiganl.RemoveListener(OnClose);
		TimerTriggerFiftyFiftyTutorial.RemoveListener(OnShow);
		EndSingleplayerGameSignal.RemoveListener(Hide);
	}

	private void OnShow ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorial5050Joker))
			return;

		// Unlike most sibling tutorial keys, this one is stored as the integer 1 instead of the
		// string "1".
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorial5050Joker, 1);
		view.Show();
		// The view is shown before the game is stopped. OnClose dispatches StartGame to end this
		// pause.
		StopGame.Dispatch();
	}

	private void OnClose ()
	{
		StartGame.Dispatch();
	}

	private void Hide ()
	{
		view.Hide();
	}
}
