/// <summary>
/// Environments numbered 0 to 4, with None as the zero default.
/// </summary>
public enum GameEnvironment
{
	None,
	Default,
	MainMenu,
	Chest,
	Map
}
