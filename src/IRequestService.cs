/// <summary>
/// Declares question fetching and multiplayer game finishing, each returning a task object.
/// </summary>
public interface IRequestService {

    TaskQuestionsGet QuestionsGet(ChallengeConfig challengeConfig, bool freeGame);

    TaskGameFinish FinishMultiplayerGame(Game game);
}
