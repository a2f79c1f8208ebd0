/*
 * Requests a leaderboard range of the given type through a secured request, sending the range size
 * as a field.
 */
using UnityEngine;

public class TaskLeaderboardRange : TaskSecure<RestRequestLeaderboardRange, ErrorRequestLeaderboardRange>
{
    private string leaderboardType;
    private int nbRange;

    public TaskLeaderboardRange(string _leaderboardType, int _nbRange)
    {
        leaderboardType = _leaderboardType;
        nbRange = _nbRange;
    }

    protected override void doTask()
    {
        base.doTask();

        request.addField("leaderboardType", leaderboardType);
        // The count travels as decimal text, so 25 is sent as "25".
        request.addField("nbRange", nbRange.ToString());

        setupRequest();
        request.execute();
    }
}
