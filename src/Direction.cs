/// <summary>
/// Left takes the value after None, so it is -1, while Top is 0, Right 1 and Bottom 2.
/// </summary>
public enum Direction
{
	None = -2,
	Left,
	Right = 1,
	Top = 0,
	Bottom = 2
}
