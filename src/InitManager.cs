/// <summary>
/// Start-up switches.
/// </summary>
public static class InitManager
{
    /// <summary>
    /// Turns on debug logs, the debug panel and the GodMode key.
    /// </summary>
    public static bool StaticDebug = false;
}
