using System;
using QuadaTix.Framework;
using UnityEngine;
using strange.extensions.mediation.impl;

public class RankingMediator : Mediator
{
    private int currentTypeIndex;

    [Inject]
    public RankingView view { get; set; }

    [Inject]
    public IUserService UserService { get; set; }

    [Inject]
    public UpdateNonFriendAvatarSignal UpdateNonFriendAvatarSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(UpdateLeaderBoardData);
        UpdateNonFriendAvatarSignal.AddListener(UpdateLeaderBoardUi);
        view.NextTypeSignal.AddListener(NextType);
        view.PrevTypeSignal.AddListener(PrevType);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(UpdateLeaderBoardData);
        UpdateNonFriendAvatarSignal.RemoveListener(UpdateLeaderBoardUi);
        view.NextTypeSignal.RemoveListener(NextType);
        view.PrevTypeSignal.RemoveListener(PrevType);
    }

    private void NextType()
    {
        currentTypeIndex++;
        UpdateLeaderBoardType();
    }

    private void PrevType()
    {
        currentTypeIndex--;
        UpdateLeaderBoardType();
    }

    /// <summary>
    /// Wraps the index around all LeaderBoardType names. With 3 names, -1 becomes 2 and 3 becomes
    /// 0. This assumes the enum values run 0..count-1.
    /// </summary>
    private void UpdateLeaderBoardType()
    {
        int count = Enum.GetNames(typeof(LeaderBoardType)).Length;
        if (currentTypeIndex < 0)
            currentTypeIndex = count - 1;
        if (currentTypeIndex >= count)
            currentTypeIndex = 0;

        view.CurrentLeaderBoardType = (LeaderBoardType)currentTypeIndex;
        UpdateLeaderBoardData();
    }

    /// <summary>
    /// Requests the top 5 first, and the range of 10 only after that succeeds. Both lists are
    /// assigned together, both of the type asked for, and only while that type is still shown, so
    /// the view never mixes two requests. Only success is handled, so after a failure the previous
    /// lists stay.
    /// </summary>
    private void UpdateLeaderBoardData()
    {
        LeaderBoardType type = view.CurrentLeaderBoardType;
        TaskLeaderboardTop topTask = MonoSingleton<LeaderboardManager>.Instance.top(type.ToString(), 5);
        topTask.onTaskSucceeded += sender1 =>
        {
            TaskLeaderboardRange rangeTask = MonoSingleton<LeaderboardManager>.Instance.range(type.ToString(), 10);
            rangeTask.onTaskSucceeded += sender2 =>
            {
                // A type switched meanwhile has its own request; this one's answer is dropped.
                if (view.CurrentLeaderBoardType != type) return;
                view.top = topTask.request.rankings;
                view.range = rangeTask.request.rankings;
                UpdateLeaderBoardUi();
            };
            rangeTask.execute();
        };
        topTask.execute();
    }

    private void UpdateLeaderBoardUi()
    {
        view.UpdateRanking();
    }
}
