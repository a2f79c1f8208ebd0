/*
 * Binds one world-map challenge point view to the current user's challenge records and to app-wide
 * signals. On login it derives the point's status from the stored records. Unlock signals only set
 * flags on the view, and the matching animations play later, when gameplay returns to the world
 * map. Clicks and friend-arrow signals are forwarded only for the point whose challenge ID
 * matches. Every subscription made in OnRegister is undone in OnRemove.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class ChallengePointMediator : Mediator
{
	[Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public ChallengePointView view { get; set; }

    [Inject]
    public ChallengeClickedSignal ChallengeClickedSignal { get; set; }

    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }

    [Inject]
    public LoggedOutSignal LoggedOutSignal { get; set; }

    [Inject]
    public UnlockedChallengeSignal UnlockedChallenge { get; set; }

    [Inject]
    public UpdateChallengeProgressSignal UpdateChallengeProgressSignal { get; set; }

    [Inject]
    public DoChallegePointAnimationsSignal DoChallegePointAnimationsSignal { get; set; }

    [Inject]
    public AddFriendArrowSignal AddFriendArrowSignal { get; set; }

    [Inject]
    public RemoveAllFriendArrowsSignal RemoveAllFriendArrowsSignal { get; set; }

	public override void OnRegister()
	{
	    // The view dispatches this signal only for Done or Active points; OnClick adds a further
	    // unlock check.
	    view.clickChallenge.AddListener(OnClick);

        LoggedInSignal.AddListener(OnLoggedIn);
        LoggedOutSignal.AddListener(OnLoggedOut);
        UnlockedChallenge.AddListener(UnlockChallenge);
        UpdateChallengeProgressSignal.AddListener(UpdateChallengeProgress);
        DoChallegePointAnimationsSignal.AddListener(DoChallegePointAnimations);

	    AddFriendArrowSignal.AddListener(AddFriendArrow);
	    RemoveAllFriendArrowsSignal.AddListener(RemoveAllFriendArrow);

        // A plain C# event holds a reference to this mediator, so it must be detached again in
        // OnRemove.
        Events.Instance.OnGameplayStatusChange += OnGameplayStatusChange;
	}

	public override void OnRemove()
	{
        view.clickChallenge.RemoveListener(OnClick);

        LoggedInSignal.RemoveListener(OnLoggedIn);
        LoggedOutSignal.RemoveListener(OnLoggedOut);
	    UnlockedChallenge.RemoveListener(UnlockChallenge);
        UpdateChallengeProgressSignal.RemoveListener(UpdateChallengeProgress);
	    DoChallegePointAnimationsSignal.RemoveListener(DoChallegePointAnimations);

	    AddFriendArrowSignal.RemoveListener(AddFriendArrow);
	    RemoveAllFriendArrowsSignal.RemoveListener(RemoveAllFriendArrow);

        Events.Instance.OnGameplayStatusChange -= OnGameplayStatusChange;
	}

    /// <summary>
    /// A null config arms the locked-to-active animation on every point that has a next point.
    /// Otherwise only the point whose ID matches is armed, and the previous point, if it is Active,
    /// is armed to turn Done. Animations wait for DoChallegePointAnimations.
    /// </summary>
    private void UnlockChallenge(ChallengeConfig challengeConfig)
    {
        if (challengeConfig == null)
        {
            if (view.NextChallengePoint != null)
            {
                view.PlayLockedToActiveOnNextEnvShow = true;
            }
            return;
        }

        // Every challenge point mediator receives this signal, so this filter limits the reaction
        // to the unlocked point's own view.
        if (challengeConfig.ChallengeID != view.ChallengeConfig.ChallengeID)
        {
            return;
        }

        view.PlayLockedToActiveOnNextEnvShow = true;
        if (view.PrevChallengePoint != null
            && view.PrevChallengePoint.Status == ChallengeStatus.Active)
        {
            view.PrevChallengePoint.PlayActiveToDoneOnNextEnvShow = true;
        }
        view.SetCamStop();
    }

    /// <summary>
    /// Example with CorrectAnswers 3: if the challenge and its setting are unlocked, a record with
    /// 3 points makes the point Done, and 2 points makes it Active, plays its animation and moves
    /// the camera stop here.
    /// </summary>
    private void OnLoggedIn(bool loggedIn)
    {
        if (!loggedIn)
        {
            return;
        }

        if (view.ChallengeConfig == null)
        {
            Debug.LogError("No ChallengeConfig defined :'(");
            return;
        }

        int currentChallengeId = view.ChallengeConfig.ChallengeID;
        Challenge challenge = User.challenges.GetChallenge(currentChallengeId);

        // If the challenge is locked but already has enough points, neither branch runs and the
        // status stays as it was.
        if (User.challenges.IsUnlocked(currentChallengeId) && User.challenges.IsSettingUnlocked(view))
        {
            if (challenge != null && challenge.Points >= view.ChallengeConfig.CorrectAnswers)
            {
                view.Status = ChallengeStatus.Done;
            }
            else
            {
                view.Status = ChallengeStatus.Active;
                view.PlayAnimationActive();
                view.SetCamStop();
            }
        }
        else if (challenge == null || challenge.Points < view.ChallengeConfig.CorrectAnswers)
        {
            // Any stored record for the previous challenge, whatever its points, makes this point
            // Locked; with no record it stays Invisible.
            if (view.PrevChallengePoint != null)
            {
                int prevChallengeId = view.PrevChallengePoint.ChallengeConfig.ChallengeID;
                Challenge prevChallenge = User.challenges.GetChallenge(prevChallengeId);
                bool prevChallengeIsDone = prevChallenge != null;
                if (prevChallengeIsDone)
                {
                    view.Status = ChallengeStatus.Locked;
                }
                else
                {
                    view.Status = ChallengeStatus.Invisible;
                }
            }
            else
            {
                // Only the configured start point may lack a previous point; it keeps its status.
                // Any other such point is logged and locked.
                int startChallengeId = MonoSingleton<Config>.Instance.StartChallengePoint
                    .ChallengeConfig.ChallengeID;
                if (currentChallengeId == startChallengeId)
                {
                    //this is fine because it is just the starting challengepointview
                    return;
                }
                Debug.LogError("ChallengePoint " + currentChallengeId
                               + " has no prevChallengePoint! :'(");
                view.Status = ChallengeStatus.Locked;
            }
        }

    }

    /// <summary>
    /// Logging out turns every challenge point back to Locked.
    /// </summary>
    private void OnLoggedOut()
    {
        view.Status = ChallengeStatus.Locked;
    }

    /// <summary>
    /// The view is stored as the current challenge point in Config before the dispatch, so handlers
    /// of the click signal can read it.
    /// </summary>
    private void OnClick()
    {
        int currentChallengeId = view.ChallengeConfig.ChallengeID;
        if (!User.challenges.IsUnlocked(currentChallengeId))
        {
            return;
        }

        MonoSingleton<Config>.Instance.CurrentChallengePoint = view;
        ChallengeClickedSignal.Dispatch(view.ChallengeConfig);
    }

    /// <summary>
    /// Locked-to-active takes priority: if both flags are set, only it runs now and the done flag
    /// waits for the next world-map show. If the setting is still locked, the flag stays set and
    /// the point is shown Locked.
    /// </summary>
    public void DoChallegePointAnimations()
    {
        if (view.PlayLockedToActiveOnNextEnvShow)
        {
            if (User.challenges.IsSettingUnlocked(view))
            {
                view.PlayLockedToActiveOnNextEnvShow = false;
                view.PlayAnimationLockedToActive();
            }
            else
            {
                view.SetCamStop();
                view.Status = ChallengeStatus.Locked;
            }
        }
        else if (view.PlayActiveToDoneOnNextEnvShow)
        {
            view.PlayActiveToDoneOnNextEnvShow = false;
            view.PlayAnimationActiveToDone();
        }
    }

    private void OnGameplayStatusChange(GameplayStatus oldGameplayStatus,
        GameplayStatus newGameplayStatus)
    {
        if (newGameplayStatus == GameplayStatus.WorldMap)
        {
            DoChallegePointAnimations();
        }
    }

    /// <summary>
    /// The marker only redraws for Done points; see UpdateMarker in the view.
    /// </summary>
    private void UpdateChallengeProgress(int challengeId)
    {
        if (view.ChallengeConfig.ChallengeID != challengeId)
            return;

        view.UpdateMarker();
    }

    private void AddFriendArrow(int chId, User user)
    {
        if (view.ChallengeConfig.ChallengeID != chId)
            return;

        view.SpawnFriend(user);
    }

    /// <summary>
    /// This signal carries no ID, so every challenge point clears its friend arrow.
    /// </summary>
    private void RemoveAllFriendArrow()
    {
        view.RemoveAllFriends();
    }
}
