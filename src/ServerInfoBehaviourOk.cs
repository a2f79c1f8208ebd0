/// <summary>
/// A single OK button.
/// </summary>
public class ServerInfoBehaviourOk : ServerInfoBehaviour
{
}
