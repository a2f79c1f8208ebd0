/// <summary>
/// Declares no members, so it acts exactly like InAppObject.
/// </summary>
public class InAppPremium : InAppObject
{
}
