/*
 * Fills the start-game layer when OpenStartGameLayerSignal fires. Show caches the current game in
 * _game and pushes both players' names, avatars and banners to StartGameView, then starts three
 * sound effects. A later avatar update reuses the cached game.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class StartGameMediator : Mediator {

	[Inject] public StartGameView view { get; set; }
	[Inject] public OpenStartGameLayerSignal OpenStartGameLayerSignal { get; set; }
	[Inject] public CloseStartGameLayerSignal CloseStartGameLayerSignal { get; set; }
    [Inject] public UpdateNonFriendAvatarSignal UpdateNonFriendAvatarSignal { get; set; }
	[Inject] public ICurrentUserModel User { get; set; }

    private Game _game;

	#region Overrides
	public override void OnRegister () 
	{
        OpenStartGameLayerSignal.AddListener(Show);
        CloseStartGameLayerSignal.AddListener(Hide);
        UpdateNonFriendAvatarSignal.AddListener(UpdateNonFriendAvatar);
	}

	public override void OnRemove () 
	{
        OpenStartGameLayerSignal.RemoveListener(Show);
        CloseStartGameLayerSignal.RemoveListener(Hide);
        UpdateNonFriendAvatarSignal.RemoveListener(UpdateNonFriendAvatar);
	}

	#endregion


    #region Callbacks
	private void UpdateNonFriendAvatar()
	{
		if(!view.IsVisible())
		{
			return;
		}
		// _game is set only in Show, so avatar updates before the first open, or while the view is
		// hidden, are ignored.
		if(_game == null)
		{
			return;
		}
		SetAvatar();
	}

    private void Show()
    {
        view.Show();
        _game = CurrentGameModel.Instance.GetGame();
        SetNames();
        SetAvatar();
        SetBanner();

        SoundManager.Instance.Play("WindowClose", SoundManager.SoundType.Soundeffect, false, 1, .1f);
        SoundManager.Instance.Play("AnswerSlide1", SoundManager.SoundType.Soundeffect, false, 1, .33f);
        SoundManager.Instance.Play("AnswerSlide1", SoundManager.SoundType.Soundeffect, false, 1, .66f);
    }

    void SetNames()
    {
        string myName = _game.user1.getNickname();
        string opponentName = _game.user2.getNickname();
        view.SetNames(myName, opponentName);
    }

    void SetAvatar()
    {
        Sprite myImage = _game.user1.profile.Avatar.GetSprite();
        Sprite opponentImage;
        // An empty opponent gets the unknown sprite from Config instead of an avatar.
        if (_game.user2.IsEmpty())
        {
            opponentImage = Config.Instance.UnknownSprite;
        }
        else
        {
            opponentImage = _game.user2.profile.Avatar.GetSprite();
        }
        view.SetAvatar(myImage, opponentImage);
    }

    void SetBanner()
    {
		Sprite myBanner = _game.user1.profile.Banner.GetSprite();
		// The opponent banner sprite is always read and set, but the banner object is hidden for
		// an empty opponent.
		Sprite opponentBanner = _game.user2.profile.Banner.GetSprite();
		view.SetBanner(myBanner, opponentBanner);

		bool showOpponentBanner = !_game.user2.IsEmpty();
		view.EnableOpponentBanner(showOpponentBanner);
    }

    private void Hide()
    {
        view.Hide();
    }
    #endregion
}
