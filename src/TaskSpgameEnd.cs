/*
 * Reports the end of a game through a secured request, sending the supplied data dictionary, the
 * challenge ID and the free-game flag.
 */
using System;
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;

public class TaskSpgameEnd : TaskSecure<RestRequestSpgameEnd, ErrorRequestSpgameEnd>
{

    Dictionary<string, string> data = new Dictionary<string, string>();

    private readonly int _challengeId;
    private readonly bool _freeGame;
    public TaskSpgameEnd(Dictionary<string, string> _data, int challengeId, bool freeGame)
    {
        data = _data;
        _challengeId = challengeId;
        _freeGame = freeGame;
    }

    protected override void doTask()
    {
        base.doTask();

        // Each entry of the dictionary goes as a field of its own, data[key].
        request.addField("data", data);
        request.addField("challengeId", _challengeId);
        // Convert.ToInt32 sends true as 1 and false as 0.
        request.addField("freegame", Convert.ToInt32(_freeGame));

        // Handlers are wired only after every field is added, just before execute.
        setupRequest();
        request.execute();
    }


}
