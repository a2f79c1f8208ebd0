/// <summary>
/// Adds nothing to InAppObject; it differs only by its type.
/// </summary>
public class InAppEnergyRefresh : InAppObject
{
}
