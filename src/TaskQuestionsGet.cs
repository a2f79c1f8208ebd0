/*
 * Requests a batch of questions through a secured request, sending the world, topics, count,
 * language, challenge, difficulty and free-game flag. The constructor replaces the default
 * server-info behaviour with one whose first button hides the opponent search and game result
 * layers and shows the resource bar and main menu.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using QuadaTix.Framework;
using UnityEngine;

public class TaskQuestionsGet : TaskSecure<RestRequestQuestionsGet, ErrorRequestQuestionsGet>
{

    private readonly int _worldId;
    private readonly List<int> _topics;
    private readonly int _count;
    private readonly int _languageId;
    private readonly int _challengeId;

    private readonly int _difficulty;
    private readonly bool _freeGame;
    public TaskQuestionsGet(int worldId, List<int> topics, int count, int languageId, int challengeId, int difficulty, bool freeGame)
    {
        _worldId = worldId;
        _topics = topics;
        _count = count;
        _languageId = languageId;
        _challengeId = challengeId;
        _difficulty = difficulty;
        _freeGame = freeGame;
        ServerInfoBehaviour = new ServerInfoBehaviourOk();
        ServerInfoBehaviour.callbackBtn1 += CallbackBtn1;
    }

    void CallbackBtn1()
    {
        UIManager.Instance.Switch(Layer.SearchOpponent, UIAction.Hide);
        UIManager.Instance.Switch(Layer.ResourceBar, UIAction.Show);
        UIManager.Instance.Switch(Layer.MainMenu, UIAction.Show);
        UIManager.Instance.Switch(Layer.SpGameResult, UIAction.Hide, 1f);
    }

    protected override void doTask()
    {
        base.doTask();

        // The world ID is sent under the field name category.
        request.addField("category", _worldId);
        // Topics go out as a JSON array string, so the list 3, 7 becomes "[3,7]".
        request.addField("topics", Json.Serialize(_topics));
        request.addField("count", _count);
        request.addField("languageId", _languageId);
        request.addField("challengeId", _challengeId);
        request.addField("difficulty", _difficulty);
        // Convert.ToInt32 sends true as 1 and false as 0.
        request.addField("freegame", Convert.ToInt32(_freeGame));
        setupRequest();
        request.execute();
    }
}
