/*
 * Passes question requests and multiplayer game completion to the RequestManager singleton,
 * returning its task objects unchanged so that callers attach their own handlers.
 */
using UnityEngine;
using QuadaTix.Framework;
using MiniJSON;

/// <summary>
/// RequestService requests questions from the server.
/// </summary>
public class RequestService : IRequestService
{
    #region IDownloadService

    public TaskQuestionsGet	QuestionsGet (ChallengeConfig challengeConfig, bool freeGame){
        return MonoSingleton<RequestManager>.Instance.QuestionsGet (challengeConfig, freeGame);
    }

    public TaskGameFinish	FinishMultiplayerGame(Game game){
        return MonoSingleton<RequestManager>.Instance.FinishMultiplayerGame (game);    
    }

    #endregion
}
