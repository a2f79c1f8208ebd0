/// <summary>
/// Game kinds numbered 0 to 2, with None as the zero default.
/// </summary>
public enum GameType {
	None,
    Normal,
	Defy
}
