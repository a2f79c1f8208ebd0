/*
 * Shows the first challenge tutorial once, at the first question of a user whose challenges hold
 * only default data, and holds the game until the player continues. While the view is shown,
 * StopGameOnStart turns any StartGame dispatch into a StopGame; Continue removes it first so its
 * own StartGame goes through. A login with non-default challenges marks these tutorials done.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialChallenge01Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialChallenge01View view { get; set; }

	[Inject]
	public StartQuestionSignal StartQuestionSignal { get; set; }

	[Inject]
	public StartGameSignal StartGame { get; set; }

	[Inject]
	public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

	[Inject]
	public StopGameSignal StopGame { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnClickContinueSignal.AddListener(OnClickContinue);
		StartQuestionSignal.AddListener(StartQuestion);
		LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
	}

	public override void OnRemove ()
	{
		view.OnClickContinueSignal.RemoveListener(OnClickContinue);
		StartQuestionSignal.RemoveListener(StartQuestion);
		StartGame.RemoveListener(StopGameOnStart);
		LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
	}

	private void OnLoginSuccessful ()
	{
		// A user with real challenge data has played before, so the six tutorial keys are set to
		// skip the tutorials.
		if (UserService.CurrentUser.challenges.IsDefaultData())
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorial5050Joker, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialTimeJoker, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialChallenge01, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialStartChallenge02, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNameInput, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialProfileSelection, 1);
	}

	private void OnClickContinue ()
	{
		// Removed first, or this StartGame would stop the game at once.
		StartGame.RemoveListener(StopGameOnStart);
		StartGame.Dispatch();
		view.Hide();
	}

	private void StartQuestion ()
	{
		// Removed before the checks, so only the first question ever reaches them.
		StartQuestionSignal.RemoveListener(StartQuestion);
		if (!User.challenges.IsDefaultData())
			return;
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialChallenge01))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialChallenge01, 1);
		view.Show();
		StartGame.AddListener(StopGameOnStart);
	}

	private void StopGameOnStart ()
	{
		// One-shot: it removes itself before dispatching StopGame.
		StartGame.RemoveListener(StopGameOnStart);
		StopGame.Dispatch();
	}
}
