/*
 * Declares current-user access, user updates, single-player game end and game listing.
 */
using System.Collections.Generic;

public interface IUserService {
    User CurrentUser { get; set; }
    TaskAccountUpdate UpdateUser ();
    /// <summary>
    /// Overloads take no UpdateType, a single one, or a list of them; silent defaults to true.
    /// </summary>
    TaskAccountUpdate UpdateUser (UpdateType updateType, bool silent = true);
    TaskAccountUpdate UpdateUser (List<UpdateType> updateType, bool silent = true);
    TaskSpgameEnd EndSpGame (int challengeId, bool freeGame);
    TaskGameGet GetGames ();
}
