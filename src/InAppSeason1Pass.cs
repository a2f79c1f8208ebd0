/// <summary>
/// A distinct type over InAppObject with nothing added or overridden.
/// </summary>
public class InAppSeason1Pass : InAppObject
{
}
