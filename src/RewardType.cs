/// <summary>
/// Reward kinds numbered 0 to 8, with None as the zero default.
/// </summary>
public enum RewardType
{
    None,
	Resource,
	Joker5050,
	Avatar,
	Banner,
	Energy,
    PlayerLevelUp,
	Photo,
    JokerTimer
}
