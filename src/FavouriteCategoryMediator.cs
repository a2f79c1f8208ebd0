using strange.extensions.mediation.impl;

/// <summary>
/// Opens the favourite category choice for the current multiplayer game and sends the chosen
/// category; SelectFavouriteCategoryCommand hides the layer once the server accepts it.
/// </summary>
public class FavouriteCategoryMediator : Mediator
{
	[Inject] public FavouriteCategoryView view { get; set; }
	[Inject] public LoadFavouriteCategoryContentSignal LoadFavouriteCategoryContentSignal { get; set; }
	[Inject] public SelectFavouriteCategorySignal SelectFavouriteCategorySignal { get; set; }

	public override void OnRegister()
	{
		view.ClickCategorySignal.AddListener(OnClickCategory);
		LoadFavouriteCategoryContentSignal.AddListener(OnLoadContent);
	}

	public override void OnRemove()
	{
		view.ClickCategorySignal.RemoveListener(OnClickCategory);
		LoadFavouriteCategoryContentSignal.RemoveListener(OnLoadContent);
	}

	private void OnLoadContent()
	{
		MultiplayerGame game = (MultiplayerGame)CurrentGameModel.Instance.GetGame();
		view.SetCategories(game.GetAvailableCategories());
		view.Show();
	}

	private void OnClickCategory(int idCategory)
	{
		SelectFavouriteCategorySignal.Dispatch(idCategory);
	}
}
