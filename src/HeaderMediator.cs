/*
 * Fills the game header from the current game, with user1's name, avatar and score always on the
 * left and user2's on the right. DoInit caches the game when the game layer opens. The refresh and
 * avatar handlers reuse that cached game, so they need DoInit to have run.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using QuadaTix.Framework;
using System;

public class HeaderMediator : Mediator
{

    [Inject] public HeaderView view { get; set; }
    [Inject] public ICurrentUserModel User { get; set; }
    [Inject] public RefreshHeaderSignal RefreshHeaderSignal { get; set; }
    [Inject] public OpenGameLayerSignal OpenGameLayer { get; set; }
    [Inject] public UpdateNonFriendAvatarSignal UpdateNonFriendAvatarSignal { get; set; }

    /// <summary>
    /// Game cached by DoInit; it is null until the game layer first opens.
    /// </summary>
    private Game _game;

    public override void OnRegister()
    {
        RefreshHeaderSignal.AddListener(RefreshHeader);
        OpenGameLayer.AddListener(DoInit);
        UpdateNonFriendAvatarSignal.AddListener(UpdateNonFriendAvatar);
    }

    public override void OnRemove()
    {
        RefreshHeaderSignal.RemoveListener(RefreshHeader);
        OpenGameLayer.RemoveListener(DoInit);
        UpdateNonFriendAvatarSignal.RemoveListener(UpdateNonFriendAvatar);
    }

    private void RefreshHeader()
    {
        SetScores();
    }

    
    private void SetScores()
    {
        var scoreLeftPlayer = _game.GetMyScore();
        var scoreRightPlayer = _game.GetOpponentScore();

        // Scores come from the local player's side, so they are swapped when the local player is
        // user2: my 3 and the opponent's 5 become left 5, right 3.
        if (_game.user1 != _game.GetMe())
        {
            var tmpScore = scoreLeftPlayer;
            scoreLeftPlayer = scoreRightPlayer;
            scoreRightPlayer = tmpScore;
        }

        view.SetScores(scoreLeftPlayer,scoreRightPlayer);
    }
    

    /// <summary>
    /// The local player's score starts at 0; the opponent's may already be set, or be -1 when
    /// unknown. As in SetScores, user1's score is on the left.
    /// </summary>
    private void DoInit(ChallengeConfig challenge)
    {
        _game = CurrentGameModel.Instance.GetGame();
        SetNames();
        SetAvatar();
        
        var opponentScore = _game.GetOpponentScore();
        if (_game.user1 != _game.GetMe())
        {
            view.SetScores(opponentScore, 0);
        }
        else
        {
            view.SetScores(0,opponentScore);
        }
        
    }

    private void SetNames()
    {
        // Despite the variable names, user1 goes on the left and user2 on the right, whoever the
        // local player is.
        var playerName = _game.user1.getDisplayName();
        var opponentName = _game.user2.getDisplayName();
        
        view.SetNames(playerName, opponentName);
    }

    private void SetAvatar()
    {
        var avatar1 = _game.user1.profile.Avatar.GetSprite();

        Sprite avatar2;
        // An empty second user gets the configured unknown sprite instead of a profile avatar.
        if (_game.user2.IsEmpty())
        {
            avatar2 = Config.Instance.UnknownSprite;
        }
        else
        {
            avatar2 = _game.user2.profile.Avatar.GetSprite();
        }

        view.SetAvatar(avatar1, avatar2);
    }

    private void UpdateNonFriendAvatar()
    {
        // Updates only while the game layer's recorded action is Show.
        var isLayerVisible = LayerManager.Instance.GetLayerEntry(Layer.Game).Action == UIAction.Show;
        if (!isLayerVisible)
        {
            return;
        }
        
        SetAvatar();
    }
}
