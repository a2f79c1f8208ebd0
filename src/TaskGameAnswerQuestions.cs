/*
 * Sends a game's answers in one request: gameID, the answers dictionary serialized here by
 * MiniJSON, the question id for the joker gambling, and the currencies.
 */
using System.Collections.Generic;
using MiniJSON;

public class TaskGameAnswerQuestions : TaskSecure<RestRequestGameAnswerQuestions, ErrorRequestGameAnswerQuestions>
{
	private string gameId;
	private Dictionary<int, int> answers;
	private int jokerGamblingIdQuestion;
	private string jsonCurrency;

	public TaskGameAnswerQuestions(string _gameId, Dictionary<int, int> _answers, int _jokerGamblingIdQuestion, string _jsonCurrency)
	{
		gameId = _gameId;
		answers = _answers;
		jokerGamblingIdQuestion = _jokerGamblingIdQuestion;
		jsonCurrency = _jsonCurrency;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("gameID", gameId);
		// One JSON object, question id to answer index, e.g. {"12":2}.
		request.addField("answers", Json.Serialize(answers));
		request.addField("jokerGamblingIdQuestion", jokerGamblingIdQuestion);
		// Sent as given: jsonCurrency is already a JSON string, unlike answers, which is
		// serialized above.
		request.addField("currencies", jsonCurrency);
		setupRequest();
		request.execute();
	}
}
