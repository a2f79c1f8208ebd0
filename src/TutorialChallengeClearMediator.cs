/*
 * Shows the challenge-clear tutorial only after an unlocked challenge is followed by the
 * single-player game closing. The unlock signal adds a listener to the close signal. The close
 * handler then checks and sets the stored tutorial key before showing the view. The view's show
 * and hide handlers do nothing.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialChallengeClearMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialChallengeClearView view { get; set; }

	[Inject]
	public UnlockedChallengeSignal UnlockedChallengeSignal { get; set; }

	[Inject]
	public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		UnlockedChallengeSignal.AddListener(PrepareForTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		UnlockedChallengeSignal.RemoveListener(PrepareForTutorial);
		// Removed here as well because PrepareForTutorial may have added this listener after
		// registration.
		CloseSingleplayerGameSignal.RemoveListener(StartTutorial);
	}

	private void PrepareForTutorial (ChallengeConfig challengeConfig)
	{
		CloseSingleplayerGameSignal.AddListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialClearChallenge))
			return;

		// The key is written before Show, so any later close returns at the check above.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialClearChallenge, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
