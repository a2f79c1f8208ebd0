/// <summary>
/// Adds nothing, so on iOS review and badge calls do nothing.
/// </summary>
public class MiscIOS : MiscEngine
{
	public MiscIOS()
	{
	}
}
