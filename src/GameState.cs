/// <summary>
/// None (0) comes before Created, so an unset state is never Created.
/// </summary>
public enum GameState {
	None,
    Created,        //The game was created by a player
    Pending,        // Multiplayer Game waits for opponent approval
	InProgress,     //Already started but not finished
	Finished
}
