/// <summary>
/// Gameplay statuses numbered 0 to 6, with None as the zero default.
/// </summary>
public enum GameplayStatus {
	None,
	Connect,
    WorldMap,
	Submenus,
	Singleplayer,
    Multiplayer,
    OverworldMap
}
