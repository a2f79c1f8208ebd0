/// <summary>
/// Three answer states numbered 0 to 2, with None as the zero default.
/// </summary>
public enum GameAnswerState {
	None,
	Started,
	Finished
}
