/// <summary>
/// Records the player's answer (-1 when the time ran out) and the opponent's result for the
/// current question.
/// </summary>
public class ClickedAnswerCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public EndQuestionSignal EndQuestionSignal { get; set; }

	[Inject]
	public int AnswerId { get; set; }

	public override void Execute()
	{
		Game game = CurrentGameModel.Instance.GetGame();
		// Listeners wait a frame before reading the answers, so they may be set after the dispatch.
		EndQuestionSignal.Dispatch();
		game.SetAnswer(AnswerId);
		// The opponent's result depends on the player's answer.
		game.CalculateOpponentScore();
	}
}
