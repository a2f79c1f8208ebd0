/// <summary>
/// Empty view that HudMediator shows and hides on login events.
/// </summary>
public class HudView : BaseView<HudView>
{
}
