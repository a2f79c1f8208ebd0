using QuadaTix.Framework;

/// <summary>
/// Moves on after a question's feedback: ends the match when the ruleset says so, else starts the
/// next question and lets play start after the game start delay.
/// </summary>
public class AnswerFeedbackCompleteCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public RefreshHeaderSignal RefreshHeaderSignal { get; set; }

	[Inject]
	public StartQuestionSignal StartQuestionSignal { get; set; }

	[Inject]
	public StartGameSignal StartGame { get; set; }

	[Inject]
	public EndSingleplayerGameSignal EndSingleplayerGameSignal { get; set; }

	[Inject]
	public EndMultiplayerGameSignal EndMultiplayerGameSignal { get; set; }

	public override void Execute()
	{
		Game game = CurrentGameModel.Instance.GetGame();
		// The index moves first: the scores count only questions before it.
		game.IncreaseQuestionIndex();
		RefreshHeaderSignal.Dispatch();

		if (game.Ruleset.IsEnded())
		{
			if (game is SingleplayerGame)
			{
				EndSingleplayerGameSignal.Dispatch();
			}
			else
			{
				EndMultiplayerGameSignal.Dispatch();
			}
			return;
		}

		StartQuestionSignal.Dispatch();
		// Copied into a local so the timer lambda keeps its own reference.
		StartGameSignal startGameTmp = StartGame;
		Singleton<Timer>.Instance.Add(MonoSingleton<Config>.Instance.GameStartDelay, () => { startGameTmp.Dispatch(); });
	}
}
