/// <summary>
/// Adds no members; only its type sets it apart from InAppObject.
/// </summary>
public class InAppUnlockGrasslands : InAppObject
{
}
