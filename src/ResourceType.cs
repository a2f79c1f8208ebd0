/// <summary>
/// Resource kinds numbered 0 to 4, with None as the zero default.
/// </summary>
public enum ResourceType {
	None,
	FiftyFiftyJoker,
	IncreaseTimeJoker,
	SpEnergy,
	MpEnergy
}
