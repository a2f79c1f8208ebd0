/// <summary>
/// Adds nothing to InAppEngine, so on iOS init never reports completion and purchases do nothing.
/// </summary>
public class InAppIOS : InAppEngine
{
	public InAppIOS()
	{
	}
}
