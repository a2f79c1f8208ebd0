/*
 * Reads and writes the current user through the UserManager singleton and starts the server update
 * requests. The parameterless update methods and EndSpGame dispatch their matching updated signals
 * first, before the request starts and not when it succeeds, then return the manager's task. The
 * overloads that take explicit update types, and GetGames, dispatch no signals.
 */
using System.Collections.Generic;
using UnityEngine;
using QuadaTix.Framework;
using strange.extensions.signal.impl;

/// <summary>
/// UserService updates the current user on the server.
/// </summary>
public class UserService : IUserService
{

    #region Injections
    [Inject]
    public UserHasLevelUpSignal UserHasLevelUp { get; set; }

    [Inject]
    public UserUpdatedChallengesSignal UserUpdatedChallenges { get; set; }

    [Inject]
    public UserUpdatedProfileSignal UserUpdatedProfile { get; set; }
    #endregion

    #region IUserDownloadService
    /// <summary>
    /// Reads and writes UserManager.currentUser directly, so every service and model sees the same
    /// user object.
    /// </summary>
    public User	CurrentUser{
        get{ 
            return MonoSingleton<UserManager>.Instance.currentUser;
        }
        set{
            MonoSingleton<UserManager>.Instance.currentUser = value;
        }
    }

    public TaskAccountUpdate UpdateUser ()
    {
        UserUpdatedChallenges.Dispatch();
        UserUpdatedProfile.Dispatch();

        // Dispatches both the challenges and the profile signal, then sends a complete, silent
        // update.
        return MonoSingleton<UserManager>.Instance.UpdateUser (UpdateType.Complete, true);
    }

    /// <summary>
    /// Passes the update type and silent flag straight to UserManager.
    /// </summary>
    public TaskAccountUpdate UpdateUser (UpdateType updateType, bool silent = true)
    {
        return MonoSingleton<UserManager>.Instance.UpdateUser (updateType, silent);
    }

    public TaskAccountUpdate UpdateUser (List<UpdateType> updateTypes, bool silent = true)
    {
        return MonoSingleton<UserManager>.Instance.UpdateUser (updateTypes, silent);
    }

    /// <summary>
    /// The signals fire before the single-player end request starts.
    /// </summary>
    public TaskSpgameEnd	EndSpGame(int challengeId, bool freeGame){
        UserUpdatedChallenges.Dispatch();
        UserUpdatedProfile.Dispatch();

        return MonoSingleton<UserManager>.Instance.EndSpGame(challengeId, freeGame);
    }

    public TaskAccountUpdate UpdateUserChallenges ()
    {
        UserUpdatedChallenges.Dispatch();

        return MonoSingleton<UserManager>.Instance.UpdateUser (UpdateType.Challenges, true);
    }

    public TaskAccountUpdate UpdateUserProfile ()
    {
        UserUpdatedProfile.Dispatch();

        return MonoSingleton<UserManager>.Instance.UpdateUser (UpdateType.Profile, true);
    }

    /// <summary>
    /// Goes through RequestManager instead of UserManager.
    /// </summary>
    public TaskGameGet	GetGames(){

        return MonoSingleton<RequestManager>.Instance.GetGames();
    }
    #endregion
}
