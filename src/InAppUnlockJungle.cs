/// <summary>
/// An empty subclass; every member it has is inherited from InAppObject.
/// </summary>
public class InAppUnlockJungle : InAppObject
{
}
