/*
 * Error for accepting a defy, covering no free slot, a defy no longer available and a cancelled
 * defy. It derives from ErrorRequestGame rather than ErrorRequestGamePlay, so no screen change
 * follows.
 */
using System.Collections.Generic;

public class ErrorRequestGameDefyAccept : ErrorRequestGame 
{
    public const string YOU_NO_SLOT_AVAILABLE = "YOU_NO_SLOT_AVAILABLE";
    public const string DEFY_NOT_AVAILABLE = "DEFY_NOT_AVAILABLE";
    public const string DEFY_CANCEL = "DEFY_CANCEL";

    // CONSTRUCTORS
    public ErrorRequestGameDefyAccept()
        : base()
    {
    }
    public ErrorRequestGameDefyAccept(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGameDefyAccept(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        // The title is a fixed string that is not passed through TextManager, so it reads the same
        // in every language.
        title = "Defy";

        switch (name)
        {
            case YOU_NO_SLOT_AVAILABLE: message = TextManager.GetText("error_no_slots_available"); break;
            case DEFY_NOT_AVAILABLE: message = TextManager.GetText("error_defy_not_available"); break;
            case DEFY_CANCEL: message = TextManager.GetText("error_defy_cancel"); break;
        }
    }
}
