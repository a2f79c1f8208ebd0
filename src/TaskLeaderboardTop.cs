/*
 * Requests the top entries of the given leaderboard type through a secured request, sending how
 * many are wanted.
 */
using UnityEngine;

public class TaskLeaderboardTop : TaskSecure<RestRequestLeaderboardTop, ErrorRequestLeaderboardTop>
{
    private string leaderboardType;
    private int nbTop;

    public TaskLeaderboardTop(string _leaderboardType, int _nbTop)
    {
        leaderboardType = _leaderboardType;
        nbTop = _nbTop;
    }

    protected override void doTask()
    {
        base.doTask();

        request.addField("leaderboardType", leaderboardType);
        // The count travels as decimal text, so 10 is sent as "10".
        request.addField("nbTop", nbTop.ToString());

        setupRequest();
        request.execute();
    }
}
