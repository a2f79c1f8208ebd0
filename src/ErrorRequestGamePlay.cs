/*
 * Error for in-game requests that sets messages under an empty title and sends the interface back
 * to the main menu whenever the name is not NONE. setInfo hides the multiplayer and
 * favourite-category layers, shows the main menu and resource bar, switches the environment and
 * sets the gameplay status to the world map. Subclasses that call base.setInfo get the same
 * return.
 */
using System.Collections.Generic;

public class ErrorRequestGamePlay : ErrorRequestGame
{
    public const string USER_CANT_PLAY = "USER_CANT_PLAY";
    public const string OPPONENT_GIVE_UP = "OPPONENT_GIVE_UP";
    public const string USER_NOT_IN_GAME = "USER_NOT_IN_GAME";
    public const string ROUND_TIME_UP = "ROUND_TIME_UP";
    public const string DEFY_NOT_AVAILABLE = "DEFY_NOT_AVAILABLE";

    // CONSTRUCTORS
    public ErrorRequestGamePlay()
        : base()
    {
    }
    public ErrorRequestGamePlay(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGamePlay(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = string.Empty;

        // Names with no case here, including the inherited game names, keep the base message but
        // still trigger the navigation below.
        switch (name)
        {
            case DEFY_NOT_AVAILABLE: message = TextManager.GetText("error_request_game_defy_not_available"); break;
            case USER_CANT_PLAY: message = TextManager.GetText("error_request_game_play_cant_play"); break;
            case OPPONENT_GIVE_UP: message = TextManager.GetText("error_request_game_play_opponent_giveup"); break;
            case ROUND_TIME_UP: message = TextManager.GetText("error_request_game_play_round_time_up"); break;
            case USER_NOT_IN_GAME: message = TextManager.GetText("error_request_game_play_user_not_in_game"); break;
        }

        // A NONE result skips the navigation and leaves the current screen as it is.
        if (name == NONE)
            return;

        QuadaTix.Framework.MonoSingleton<QuadaTix.Framework.UIManager>.Instance.Switch(Layer.Multiplayer, UIAction.Hide, 0.0f);
        QuadaTix.Framework.MonoSingleton<QuadaTix.Framework.UIManager>.Instance.Switch(Layer.FavouriteCategory, UIAction.Hide, 0.0f);
        QuadaTix.Framework.MonoSingleton<QuadaTix.Framework.UIManager>.Instance.Switch(Layer.MainMenu, UIAction.Show, 0.0f);
        QuadaTix.Framework.MonoSingleton<QuadaTix.Framework.UIManager>.Instance.Switch(Layer.ResourceBar, UIAction.Show, 0.0f);
        QuadaTix.Framework.MonoSingleton<QuadaTix.Framework.UIManager>.Instance.Switch(GameEnvironment.MainMenu, -1.0f);
        QuadaTix.Framework.Singleton<QuadaTix.Framework.Events>.Instance.GameplayStatus = GameplayStatus.WorldMap;
    }
}
