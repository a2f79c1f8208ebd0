/// <summary>
/// User states numbered 0 to 6, with give-up variants of both Win and Lose.
/// </summary>
public enum GameUserState
{
    None,
    Waiting,
    YourTurn,
    Win,
    Lose,
    WinGiveUp,
    LoseGiveUp
}
