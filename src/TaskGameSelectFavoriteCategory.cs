/// <summary>
/// Sends the game id and the chosen category id as the gameID and categoryID fields; the game id
/// goes as a string, the category as an int.
/// </summary>
public class TaskGameSelectFavoriteCategory : TaskSecure<RestRequestGameSelectFavoriteCategory, ErrorRequestGameSelectFavoriteCategory>
{
	private string gameId;
	private int idFavouriteCategory;

	public TaskGameSelectFavoriteCategory(string _gameId, int _idFavouriteCategory)
	{
		gameId = _gameId;
		idFavouriteCategory = _idFavouriteCategory;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("gameID", gameId);
		request.addField("categoryID", idFavouriteCategory);
		setupRequest();
		request.execute();
	}
}
