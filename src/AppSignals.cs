using strange.extensions.signal.impl;
using UnityEngine;

#region ApplicationLevel

/// <summary>
/// Called when the game is starting
/// </summary>
public class StartSignal : Signal{}

#endregion

#region Login

/// <summary>
/// The login and register signals carry raw string arrays; the order of values in them is set by
/// whoever handles them.
/// </summary>
public class LoginFacebookSignal : Signal {}
public class LoginAccociateFacebookSignal : Signal {}
/// <summary>
/// Carries the mail login values as a string array.
/// </summary>
public class LoginMailSignal : Signal<string[]> {}
/// <summary>
/// Carries the register values as a string array, plus a flag.
/// </summary>
public class LoginRegisterSignal : Signal<string[], bool> {}
public class LogoutSignal : Signal {}

#endregion

/// <summary>
/// Called when a challenge is clicked
/// </summary>
public class ChallengeClickedSignal : Signal<ChallengeConfig> { }

/// <summary>
/// Used to unlock a challenge when you meet the requirements
/// </summary>
public class TryUnlockChallengeSignal : Signal<ChallengeConfig> { }

#region Profile

/// <summary>
/// Called when starting a new game
/// </summary>
public class StartNewGameSignal : Signal { }
#endregion

//User signals:
public class DoPwRecoveryRequestSignal : Signal<string> { }
/// <summary>
/// Carries the id of the setting to unlock; ids start at 1, and 3 also unlocks 2.
/// </summary>
public class UnlockSettingSignal : Signal<int> { }

#region Functions

/// <summary>
/// Called when the game does share a text and an image 
/// </summary>
public class ShareTextAndImageSignal : Signal<string[]> { }
#endregion

#region Challenge

/// <summary>
/// Start a game command.
/// </summary>
public class StartGameCommandSignal : Signal<ChallengeConfig> { }

/// <summary>
/// Preload a multiplayer game
/// </summary>
public class PreloadMultiplayerGameSignal : Signal<string> { }

/// <summary>
/// Start an accpted multiplayer game
/// </summary>
public class StartAcceptDefyGameSignal : Signal<string> { }

/// <summary>
/// Decline a multiplayer game
/// </summary>
public class DeclineDefyGameSignal : Signal<string> { }

/// <summary>
/// Preload a singleplayer game
/// </summary>
public class PreloadSingleplayerGameSignal : Signal<ChallengeConfig, bool> { }

/// <summary>
/// End of a singleplayer game
/// </summary>
public class EndSingleplayerGameSignal : Signal { }

/// <summary>
/// End of a multiplayer game
/// </summary>
public class EndMultiplayerGameSignal : Signal { }

/// <summary>
/// Complete a multiplayer game
/// </summary>
public class CompleteMultiplayerGameSignal : Signal { }

/// <summary>
/// Clicked an answer
/// </summary>
public class ClickedAnswerSignal : Signal<int> { }

/// <summary>
/// Answer Feedback animation was completed
/// </summary>
public class AnswerFeedbackCompleteSignal : Signal{ }

/// <summary>
/// Used to use a joker
/// </summary>
public class UseJokerSignal : Signal<JokerType>	{ }

/// <summary>
/// Start a game
/// </summary>
public class StartGameSignal : Signal{ }

/// <summary>
/// Start a timer
/// </summary>
public class StartTimerSignal : Signal{ }

/// <summary>
/// Stop a game
/// </summary>
public class StopGameSignal : Signal{ }

/// <summary>
/// Stop a timer
/// </summary>
public class StopTimerSignal : Signal{ }

/// <summary>
/// Reset a timer
/// </summary>
public class ResetTimerSignal : Signal{ }

/// <summary>
/// Cancel a round
/// </summary>
public class CancelRoundSignal : Signal{ }

#endregion


#region Profiles

/// <summary>
/// Select a category
/// </summary>
public class SelectFavouriteCategorySignal : Signal<int>	{ }

#endregion

#region Friends

/// <summary>
/// Send a friend request
/// </summary>
public class AddFriendSignal : Signal<string> { }

/// <summary>
/// Send a delete friends request
/// </summary>
public class RemoveFriendSignal : Signal<string> { }

/// <summary>
/// Show friends
/// </summary>
public class UpdateFriendSignal : Signal	{ }
#endregion
#region Friends



/// <summary>
/// Update friend arrows
/// </summary>
public class UpdateFriendArrowsSignal : Signal	{ }
#endregion
#region Login

/// <summary>
/// Logged in signal
/// </summary>
public class LoggedInSignal : Signal<bool> { }

/// <summary>
/// Login successful signal
/// </summary>
public class LoginSuccessfulSignal : Signal { }
/// <summary>
/// Login failed signal
/// </summary>
public class LoginFailedSignal : Signal { }

/// <summary>
/// First start with localstorage
/// </summary>
public class FirstStartNoLoginSignal : Signal { }

/// <summary>
/// Logout signal, called when the user taps the logout button, which results in an logout
/// </summary>
public class LoggedOutSignal : Signal { }

/// <summary>
/// First start with no data locally stored.
/// </summary>
public class ShowIntroScreenSignal : Signal{ }
#endregion

#region UI

/// <summary>
/// Open the Start game layer
/// </summary>
public class OpenStartGameLayerSignal : Signal { }

/// <summary>
/// Close the Start game layer
/// </summary>
public class CloseStartGameLayerSignal : Signal { }

/// <summary>
/// Open the game layer
/// </summary>
public class OpenGameLayerSignal : Signal<ChallengeConfig> { }

/// <summary>
/// Fade out the game layer
/// </summary>
public class FadeOutGameLayerSignal : Signal { }

/// <summary>
/// Close the game layer
/// </summary>
public class CloseGameLayerSignal : Signal{ }

/// <summary>
/// Close the singleplayer game
/// </summary>
public class CloseSingleplayerGameSignal : Signal{ }

/// <summary>
/// Finish the game
/// </summary>
public class FinishGameSignal : Signal{ }

/// <summary>
/// Do the challenge point animations
/// </summary>
public class DoChallegePointAnimationsSignal : Signal { }

/// <summary>
/// Open vs. Player Search
/// </summary>
public class OpenSearchOpponentSignal : Signal<ChallengeConfig> { }

/// <summary>
/// Close vs. Player Search
/// </summary>
public class CloseSearchOpponentSignal : Signal { }

/// <summary>
/// Request succeeded, scale down animation starts
/// </summary>
public class SearchOpponentRequestSucceededSignal : Signal { }

/// <summary>
/// Open book with library 
/// </summary>
public class LibraryOpenBookSignal : Signal<int> { }

/// <summary>
/// Show a detail in the library
/// </summary>
public class LibraryShowDetailSignal : Signal<string, int> { }

/// <summary>
/// Calculate the photo counter of the library
/// </summary>
public class LibraryCalculatePhotoCounter : Signal { }

/// <summary>
/// Open the library
/// </summary>
public class OpenLibrarySignal : Signal { }

/// <summary>
/// Open the settings
/// </summary>
public class OpenSettingsSignal : Signal { }

/// <summary>
/// Open a setting lock
/// </summary>
public class OpenSettingLockSignal : Signal<int> { }

/// <summary>
/// Open the knowledge pass
/// </summary>
public class OpenKnowledgePassSignal : Signal { }

/// <summary>
/// Open the customizing
/// </summary>
public class OpenCustomizingSignal : Signal {}

/// <summary>
/// Hide the ingame result and picture layers
/// </summary>
public class HideSpGameResultLayerSignal : Signal { }

/// <summary>
/// Show default env
/// </summary>
public class ShowEnvDefaultSignal : Signal { }

/// <summary>
/// Show chest env
/// </summary>
public class ShowEnvChestSignal : Signal { }

/// <summary>
/// A game has been won
/// </summary>
public class WonInterstitialSignal : Signal { }

/// <summary>
/// A game has been lost
/// </summary>
public class LostInterstitialSignal : Signal { }

/// <summary>
/// A game has been perfected
/// </summary>
public class PerfectInterstitialSignal : Signal { }

/// <summary>
/// Start Video Ad
/// </summary>
public class StartVideoAdSignal : Signal { }

/// <summary>
/// User watched full ad, grant reward
/// </summary>
public class WatchedVideoAdSignal : Signal { }

#endregion

/// <summary>
/// Update the answers
/// </summary>
public class UpdateAnswersSignal : Signal { }

/// <summary>
/// Challenge was unlocked
/// </summary>
public class UnlockedChallengeSignal : Signal<ChallengeConfig> { }

/// <summary>
/// Update the progress of a challenge
/// </summary>
public class UpdateChallengeProgressSignal : Signal<int> { }

/// <summary>
/// Adds time to elapsed time in gameplay
/// </summary>
public class GameAddTimeSignal : Signal<float> { }
