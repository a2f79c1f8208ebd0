/*
 * Wires the game's dependency-injection container and command map when the context starts up.
 * Services, the current-user model and plain signals are registered as singletons on the injection
 * binder. Every class that injects one of them gets the same shared instance, so a dispatch in one
 * place reaches listeners elsewhere. Signals that should trigger work go on the command binder
 * instead, so dispatching them creates and runs the listed command classes. The StartSignal chain
 * is the startup path, and the other command bindings respond to player actions such as logging
 * in, answering, using jokers or managing friends.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using QuadaTix.Framework;

/// <summary>
/// Root context of the application: all of its setup happens in the mapBindings override, and
/// construction is left entirely to SignalContext.
/// </summary>
public class MainContext : SignalContext
{
    /// <summary>
    /// Builds the context around the given MonoBehaviour with the base class's default startup
    /// flags.
    /// </summary>
    public MainContext (MonoBehaviour contextView)
    : base(contextView)
	{
	}

	/// <summary>
	/// Same as the single-argument constructor, but the caller passes ContextStartupFlags, which
	/// decide how the base context drives its own startup steps such as mapping and launching.
	/// </summary>
	public MainContext (MonoBehaviour contextView, ContextStartupFlags flags)
	: base(contextView, flags)
	{
	}

	
    /// <summary>
    /// Called by the base context during startup. The StartSignal binding lists five commands and
    /// ends with Once, so the whole binding is dropped after its first dispatch and the startup
    /// chain cannot run a second time. No InSequence call is made, so the binder does not wait for
    /// a retained command to finish before it starts the next one.
    /// </summary>
    protected override void mapBindings()
    {
        // Runs the base mappings first, so whatever SignalContext registers already exists before
        // the bindings below are added.
        base.mapBindings();

		// SERVICES
		injectionBinder.Bind<IAuthService>().To<AuthService>().ToSingleton();
		// Bound with ToSingleton, so one instance is shared by every command and mediator that
		// injects the interface. Changing the To type here swaps the implementation everywhere at
		// once.
		injectionBinder.Bind<IRequestService>().To<RequestService>().ToSingleton();
		injectionBinder.Bind<IUserService>().To<UserService>().ToSingleton();

		// MODELS
		injectionBinder.Bind<ICurrentUserModel>().To<CurrentUserModel>().ToSingleton();

		// COMMANDS 
		commandBinder.Bind<StartSignal>()
			.To<StartCommand>()
			.To<AutoLoginCommand>()
			.To<IncreaseUserEnergyCommand> ()
			.To<DownloadImagesCommand>()
			.To<InitServicesCommand>().Once();
		
		// COMMANDS - GENERAL
		commandBinder.Bind<LoginFacebookSignal>().To<LoginFacebookCommand>().Pooled();
		// A Pooled binding reuses finished command instances on later dispatches, so a command
		// should not rely on state it set on itself during an earlier run.
		commandBinder.Bind<LoginAccociateFacebookSignal>().To<LoginAssociateFacebookCommand>().Pooled();
		commandBinder.Bind<LoginMailSignal>().To<LoginMailCommand>().Pooled();
		commandBinder.Bind<LoginRegisterSignal>().To<RegisterCommand>().Pooled();
		commandBinder.Bind<LogoutSignal>().To<LogoutCommand>().Pooled();
		commandBinder.Bind<ChallengeClickedSignal>().To<ChallengeClickedCommand>().Pooled();
		commandBinder.Bind<TryUnlockChallengeSignal>().To<ChallengeUnlockCommand>().Pooled();
		// Each line in this group maps one signal to exactly one command, so every dispatch of the
		// signal runs that command once.
		commandBinder.Bind<StartNewGameSignal>().To<StartNewGameCommand>().Pooled();
		commandBinder.Bind<DoPwRecoveryRequestSignal>().To<PwRecoveryCommand>().Pooled();
		commandBinder.Bind<UnlockSettingSignal>().To<UnlockSettingCommand>().Pooled();
		commandBinder.Bind<ShareTextAndImageSignal>().To<ShareCommand>().Pooled();

		// COMMANDS - SINGLEPLAYER
		commandBinder.Bind<StartGameCommandSignal>().To<StartGameCommand>().Pooled();
		commandBinder.Bind<PreloadMultiplayerGameSignal>().To<PreloadMultiplayerGameCommand>().Pooled();
		commandBinder.Bind<StartAcceptDefyGameSignal>().To<StartAcceptDefyGameCommand>().Pooled();
		commandBinder.Bind<DeclineDefyGameSignal>().To<DeclineDefyGameCommand>().Pooled();
		commandBinder.Bind<PreloadSingleplayerGameSignal>().To<PreloadSingleplayerGameCommand>().Pooled();
		commandBinder.Bind<EndSingleplayerGameSignal>().To<EndGameSingleplayerCommand>().Pooled();

		// COMMANDS - MULTIPLAYER
		commandBinder.Bind<EndMultiplayerGameSignal>().To<EndMultiplayerGameCommand>().Pooled();
		commandBinder.Bind<CompleteMultiplayerGameSignal>().To<CompleteMultiplayerGameCommand>().Pooled();

		// COMMANDS - BOTH
		commandBinder.Bind<FinishGameSignal>().To<FinishGameCommand>().Pooled();
		commandBinder.Bind<ClickedAnswerSignal>().To<ClickedAnswerCommand>().Pooled();
		commandBinder.Bind<AnswerFeedbackCompleteSignal>().To<AnswerFeedbackCompleteCommand>().Pooled();
		// Two commands share this signal, so every UseJokerSignal dispatch runs both the
		// fifty-fifty and the increase-time command. Nothing in this binding filters by joker
		// type.
		commandBinder.Bind<UseJokerSignal>().To<UseFiftyFiftyJokerCommand>().To<UseIncreaseTimeJokerCommand>().Pooled();
		commandBinder.Bind<DoNotificationsSignal>().To<DoNotificationsCommand>().Pooled();
		commandBinder.Bind<ClickedGiveUpSignal>().To<ClickedGiveUpCommand>().Pooled();
		commandBinder.Bind<ConfirmGiveUpSignal>().To<ConfirmGiveUpCommand>().Pooled();

		// COMMANDS - FAVOURITE CATEGORY
		commandBinder.Bind<SelectFavouriteCategorySignal>().To<SelectFavouriteCategoryCommand>().Pooled();

		// COMMANDS - FRIENDS LAYER
		commandBinder.Bind<AddFriendSignal>().To<AddFriendCommand>().Pooled();
		commandBinder.Bind<RemoveFriendSignal>().To<RemoveFriendCommand>().Pooled();
		commandBinder.Bind<UpdateFriendSignal>().To<UpdateFriendsCommand>().Pooled();
		commandBinder.Bind<UpdateFriendArrowsSignal>().To<UpdateFriendArrowsCommand>().Pooled();

		// SIGNALS - LOGIN
		injectionBinder.Bind<LoggedInSignal>().ToSingleton();
		// From here on, signals are bound only on the injection binder with no command, so
		// dispatching them runs no command from this context. They act as shared event channels
		// whose listeners are whatever classes inject the same singleton.
		injectionBinder.Bind<LoginSuccessfulSignal>().ToSingleton();
		injectionBinder.Bind<LoginFailedSignal>().ToSingleton();
		injectionBinder.Bind<LoggedOutSignal>().ToSingleton();

		// SIGNALS - CORE
		injectionBinder.Bind<ShowIntroScreenSignal>().ToSingleton();
		// Screen and layer signals for opening and closing views. Because each is a singleton, a
		// mediator that adds a listener and another class that dispatches are holding the same
		// signal object.
		injectionBinder.Bind<OpenStartGameLayerSignal>().ToSingleton();
		injectionBinder.Bind<CloseStartGameLayerSignal>().ToSingleton();
		injectionBinder.Bind<OpenGameLayerSignal>().ToSingleton();
		injectionBinder.Bind<FadeOutGameLayerSignal>().ToSingleton();
		injectionBinder.Bind<CloseGameLayerSignal>().ToSingleton();
		injectionBinder.Bind<CloseSingleplayerGameSignal>().ToSingleton();
		injectionBinder.Bind<DoChallegePointAnimationsSignal>().ToSingleton();
		injectionBinder.Bind<OpenSearchOpponentSignal>().ToSingleton();
		injectionBinder.Bind<CloseSearchOpponentSignal>().ToSingleton();
		injectionBinder.Bind<SearchOpponentRequestSucceededSignal>().ToSingleton();
		injectionBinder.Bind<LibraryOpenBookSignal>().ToSingleton();
		injectionBinder.Bind<LibraryShowDetailSignal>().ToSingleton();
		injectionBinder.Bind<LibraryCalculatePhotoCounter>().ToSingleton();
		injectionBinder.Bind<OpenLibrarySignal>().ToSingleton();
		injectionBinder.Bind<OpenSettingsSignal>().ToSingleton();
		injectionBinder.Bind<OpenSettingLockSignal>().ToSingleton();
		injectionBinder.Bind<OpenKnowledgePassSignal>().ToSingleton();
		injectionBinder.Bind<OpenCustomizingSignal>().ToSingleton();
		injectionBinder.Bind<HideSpGameResultLayerSignal>().ToSingleton();
		injectionBinder.Bind<ShowEnvChestSignal>().ToSingleton();
		injectionBinder.Bind<ShowEnvDefaultSignal>().ToSingleton();

		// SIGNALS - ADS
		injectionBinder.Bind<WonInterstitialSignal>().ToSingleton();
		// Ad-related signals, registered the same way, with no command bound to them in this
		// context.
		injectionBinder.Bind<LostInterstitialSignal>().ToSingleton();
		injectionBinder.Bind<PerfectInterstitialSignal>().ToSingleton();
		injectionBinder.Bind<StartVideoAdSignal>().ToSingleton();
		injectionBinder.Bind<WatchedVideoAdSignal>().ToSingleton();

		// SIGNALS - GAME
		injectionBinder.Bind<UpdateAnswersSignal>().ToSingleton();
		injectionBinder.Bind<UnlockedChallengeSignal>().ToSingleton();
		injectionBinder.Bind<UpdateChallengeProgressSignal>().ToSingleton();
		injectionBinder.Bind<StartGameSignal>().ToSingleton();
		injectionBinder.Bind<StartTimerSignal>().ToSingleton();
		injectionBinder.Bind<StopGameSignal>().ToSingleton();
		injectionBinder.Bind<StopTimerSignal>().ToSingleton();
		injectionBinder.Bind<ResetTimerSignal>().ToSingleton();
        injectionBinder.Bind<CancelRoundSignal>().ToSingleton();
		injectionBinder.Bind<GameAddTimeSignal>().ToSingleton();
		injectionBinder.Bind<ChestOpenSignal>().ToSingleton();
		injectionBinder.Bind<ChangeChestColorSignal>().ToSingleton();
		injectionBinder.Bind<EndQuestionSignal>().ToSingleton();
		injectionBinder.Bind<RefreshHeaderSignal>().ToSingleton();
		injectionBinder.Bind<StartQuestionSignal>().ToSingleton();
		injectionBinder.Bind<OpenGiveUpLayerSignal>().ToSingleton();
		injectionBinder.Bind<CancelGiveUpSignal>().ToSingleton();

		// SIGNALS - FAVOURITE CATEGORIE
		injectionBinder.Bind<LoadFavouriteCategoryContentSignal>().ToSingleton();
		// Favourite-category signals, shared between whatever loads the category content and
		// whatever fills or refreshes the slots.
		injectionBinder.Bind<SetFavouriteCategorySlotSignal>().ToSingleton();
		injectionBinder.Bind<RefreshMultiplayerSlotSignal>().ToSingleton();

		// SIGNALS - USER
		injectionBinder.Bind<UserUpdatedChallengesSignal>().ToSingleton();
		// User-state signals. Every class that injects one of these shares the same listener list,
		// so a single dispatch after a user update notifies all of them.
		injectionBinder.Bind<UserUpdatedResourcesSignal>().ToSingleton();
		injectionBinder.Bind<ResourceBarAnimateResourceSignal>().ToSingleton();
		injectionBinder.Bind<UserUpdatedEnergyProgressSignal>().ToSingleton();
		injectionBinder.Bind<UserUpdatedEnergyAmountSignal>().ToSingleton();
		injectionBinder.Bind<UserUpdatedProfileSignal>().ToSingleton();
		injectionBinder.Bind<UserUpdatedHighestSettingSignal>().ToSingleton();
		injectionBinder.Bind<UserHasLevelUpSignal>().ToSingleton();
		injectionBinder.Bind<UserShowProfile>().ToSingleton();
		injectionBinder.Bind<DebugLockAllSignal>().ToSingleton();
		injectionBinder.Bind<RewardNotificationsChangedSignal>().ToSingleton();
		injectionBinder.Bind<CollectBadgeSignal>().ToSingleton();

		// SIGNALS - FRIENDS LAYER
		injectionBinder.Bind<UpdateFriendsLayerSignal>().ToSingleton();
		// Friend-arrow signals. The commands bound to AddFriendSignal through
		// UpdateFriendArrowsSignal above are separate bindings and are not tied to these.
		injectionBinder.Bind<AddFriendArrowSignal>().ToSingleton();
		injectionBinder.Bind<RemoveAllFriendArrowsSignal>().ToSingleton();

		// SIGNALS- FACEBOOK
		injectionBinder.Bind<OpenAccountManagement>().ToSingleton();
		injectionBinder.Bind<UpdatedFbAvatarSignal>().ToSingleton();

		// SIGNALS - BADGES
		injectionBinder.Bind<OpenBadgeInfoSignal>().ToSingleton();

		// SIGNALS - SHOP
		injectionBinder.Bind<OpenShopInfo>().ToSingleton();
		// Shop signals. The last entry in this group is an avatar update signal placed alongside
		// the shop bindings.
		injectionBinder.Bind<ShopRequestProductsCompleted>().ToSingleton();
		injectionBinder.Bind<ShopPurchaseSuccessful>().ToSingleton();
		injectionBinder.Bind<UpdateNonFriendAvatarSignal>().ToSingleton();

		// SIGNALS - OWN PROFILE
		injectionBinder.Bind<ReloadPushStatusSignal>().ToSingleton();

		// SIGNALS - TUTORIAL
		injectionBinder.Bind<IntroTutorialEndSignal>().ToSingleton();
		injectionBinder.Bind<IntroTutorialEnableCamSignal>().ToSingleton();
		injectionBinder.Bind<TutorialShowHideFirstChallengePointSignal>().ToSingleton();
		injectionBinder.Bind<ShowResourceBarLayerSignal>().ToSingleton();
		injectionBinder.Bind<ShowOceanPathSignal>().ToSingleton();
		injectionBinder.Bind<TimerTriggerFiftyFiftyTutorial>().ToSingleton();
		injectionBinder.Bind<TimerTriggerTimeTutorial>().ToSingleton();
		injectionBinder.Bind<StartTutorialWon>().ToSingleton();
		injectionBinder.Bind<StartTutorialLost>().ToSingleton();
		injectionBinder.Bind<StartTutorialNoEnergy>().ToSingleton();
		// Last tutorial trigger. Any new signal that a view or command injects needs its own Bind
		// line in mapBindings, otherwise injecting it has no binding to resolve.
		injectionBinder.Bind<StartTutorialLifelines>().ToSingleton();

    }

}
