/// <summary>
/// An InAppObject subclass that adds no fields or methods.
/// </summary>
public class InAppNoAds : InAppObject
{
}
