/*
 * Base for in-game joker buttons: it listens to resource updates and to game start and stop,
 * tracks whether a game is running and whether the joker was already used, and leaves the counter
 * display and hiding to subclasses through UpdateResources and StopGame.
 */
using QuadaTix;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public abstract class JokerMediator : Mediator
{
    //Injection
    [Inject] public UserUpdatedResourcesSignal UserUpdatedResources { get; set; }
    [Inject] public StartGameSignal StartGameSignal { get; set; }
    [Inject] public StopGameSignal StopGameSignal { get; set; }
    [Inject] public ICurrentUserModel User { get; set; }

    protected JokerType JokerType;
    protected ResourceType ResourceType;
    private bool _gameStarted;
    protected bool IsUsed;

    /// <summary>
    /// The signal is static, so one dispatch reaches every joker mediator that has registered
    /// UpdateButton on it.
    /// </summary>
    public static Signal UpdateAllJokerButons = new Signal();

    public override void OnRegister()
    {
        UserUpdatedResources.AddListener(OnUpdatedResources);
        StartGameSignal.AddListener(OnStartGame);
        StopGameSignal.AddListener(OnStopGame);
    }

    public override void OnRemove()
    {
        UserUpdatedResources.RemoveListener(OnUpdatedResources);
        StartGameSignal.RemoveListener(OnStartGame);
        StopGameSignal.RemoveListener(OnStopGame);
    }

    protected virtual void OnUpdatedResources()
    {
        // Resource changes outside a running game are ignored; StopGame and the subclasses' start
        // handlers refresh the counter themselves.
        if (!_gameStarted)
        {
            return;
        }

        UpdateResources();
    }

    protected abstract void UpdateResources();

    /// <summary>
    /// Uses the joker at most once until IsUsed is reset by game start or, in subclasses, by
    /// opening the game layer; the first use calls StopGame.
    /// </summary>
    protected bool TryDoUseJoker()
    {
        if (IsUsed)
        {
            return false;
        }
        IsUsed = true;
        StopGame();
        return true;
    }

    protected bool HasJoker()
    {
        // The checks run in this order, so a free ad or premium enables the button even with zero
        // jokers; otherwise at least one joker is required.
        if(AdsMediator.HasFreeJoker())
        {
            return true;
        }

        if(User.profile.HasPremium())
        {
            return true;
        }

        return User.currency.has(ResourceType, 1);
    }

    protected virtual void OnStartGame()
    {
        IsUsed = false;
        _gameStarted = true;
    }

    protected virtual void OnStopGame()
    {
        _gameStarted = false;
        StopGame();
    }

    protected abstract void StopGame();
}
