/// <summary>
/// Result states numbered 0 to 4, with None as the zero default.
/// </summary>
public enum GameResultStatus {
	None,
	Waiting,
	Lost,
	Win,
    Draw
}
