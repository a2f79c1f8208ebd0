/// <summary>
/// Chest rewards: three single player grades, then the two multiplayer chests.
/// </summary>
public enum ChestColor {
	Bronze,
	Silver,
	Gold,
	Multiplayer,
	MultiplayerFriend
}
