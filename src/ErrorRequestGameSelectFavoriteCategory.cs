/*
 * Error for choosing a favourite category during play. It inherits the messages and the return to
 * the main menu from ErrorRequestGamePlay, then sets the category title.
 */
using System.Collections.Generic;

public class ErrorRequestGameSelectFavoriteCategory : ErrorRequestGamePlay
{
    public const string MISSING_FAVORITE_CATEGORY_ID = "MISSING_FAVORITE_CATEGORY_ID";
    public const string CANT_SELECT_CATEGORIES = "CANT_SELECT_CATEGORIES";

	// CONSTRUCTORS
	public ErrorRequestGameSelectFavoriteCategory()
        : base()
    {
    }
	public ErrorRequestGameSelectFavoriteCategory(string _name)
        : base(_name)
    {
    }
	public ErrorRequestGameSelectFavoriteCategory(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        // Set after base.setInfo, so it replaces the empty title that ErrorRequestGamePlay set.
        title = TextManager.GetText("error_request_game_categories_title");
    }
}
