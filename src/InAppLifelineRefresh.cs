/// <summary>
/// Has no members of its own; all behaviour comes from InAppObject.
/// </summary>
public class InAppLifelineRefresh : InAppObject
{
}
