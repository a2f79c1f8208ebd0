/// <summary>
/// Round states numbered 0 to 5, with None as the zero default.
/// </summary>
public enum GameRoundState
{
	None,
	Waiting,
	YourTurn,
	Win,
	Lose,
    Draw
}
