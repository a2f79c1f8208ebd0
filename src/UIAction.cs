/// <summary>
/// UI actions numbered 0 to 3: none, show, hide or toggle.
/// </summary>
public enum UIAction
{
	None,
	Show,
	Hide,
    Toggle
}
