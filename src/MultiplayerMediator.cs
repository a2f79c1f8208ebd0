using strange.extensions.mediation.impl;
using QuadaTix.Framework;

/// <summary>
/// Fills the lobby from UserManager's games and defies and shows it when the games list arrives;
/// hides it while a game's favourite category is chosen. A click on a game makes it current and,
/// on the player's turn, opens the favourite category choice, or shows the result of a finished game.
/// </summary>
public class MultiplayerMediator : Mediator
{
	[Inject] public MultiplayerView view { get; set; }
	[Inject] public RefreshMultiplayerSlotSignal RefreshMultiplayerSlotSignal { get; set; }
	[Inject] public LoadFavouriteCategoryContentSignal LoadFavouriteCategoryContentSignal { get; set; }
	[Inject] public PreloadMultiplayerGameSignal PreloadMultiplayerGameSignal { get; set; }
	[Inject] public StartAcceptDefyGameSignal StartAcceptDefyGameSignal { get; set; }
	[Inject] public DeclineDefyGameSignal DeclineDefyGameSignal { get; set; }
	[Inject] public CompleteMultiplayerGameSignal CompleteMultiplayerGameSignal { get; set; }

	public override void OnRegister()
	{
		view.ClickNewGameSignal.AddListener(OnClickNewGame);
		view.ClickGameSignal.AddListener(OnClickGame);
		view.ClickAcceptSignal.AddListener(StartAcceptDefyGameSignal.Dispatch);
		view.ClickDeclineSignal.AddListener(DeclineDefyGameSignal.Dispatch);
		RefreshMultiplayerSlotSignal.AddListener(Refresh);
		LoadFavouriteCategoryContentSignal.AddListener(view.Hide);
		MonoSingleton<UserManager>.Instance.onUpdateGames += OnUpdateGames;
		MonoSingleton<UserManager>.Instance.onUpdateDefiedGames += Refresh;
	}

	public override void OnRemove()
	{
		view.ClickNewGameSignal.RemoveListener(OnClickNewGame);
		view.ClickGameSignal.RemoveListener(OnClickGame);
		view.ClickAcceptSignal.RemoveListener(StartAcceptDefyGameSignal.Dispatch);
		view.ClickDeclineSignal.RemoveListener(DeclineDefyGameSignal.Dispatch);
		RefreshMultiplayerSlotSignal.RemoveListener(Refresh);
		LoadFavouriteCategoryContentSignal.RemoveListener(view.Hide);
		MonoSingleton<UserManager>.Instance.onUpdateGames -= OnUpdateGames;
		MonoSingleton<UserManager>.Instance.onUpdateDefiedGames -= Refresh;
	}

	private void OnUpdateGames()
	{
		Refresh();
		view.Show();
	}

	private void Refresh()
	{
		view.SetGames(MonoSingleton<UserManager>.Instance.currentGames);
		view.SetDefies(MonoSingleton<UserManager>.Instance.defiedGames);
	}

	private void OnClickNewGame()
	{
		PreloadMultiplayerGameSignal.Dispatch(string.Empty);
	}

	private void OnClickGame(MultiplayerGame game)
	{
		MonoSingleton<RequestManager>.Instance.Versus(game);
		if (game.GetUserState(UserManager.myId()) == GameUserState.YourTurn)
		{
			LoadFavouriteCategoryContentSignal.Dispatch();
		}
		else if (game.CanShowResult())
		{
			game.CalculateMyScore();
			CompleteMultiplayerGameSignal.Dispatch();
		}
	}
}
