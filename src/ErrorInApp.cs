/*
 * Error for in-app purchase and restore outcomes, covering both failures and successes, each shown
 * under the in-app popup title.
 */
using System.Collections.Generic;

public class ErrorInApp : Error
{
    public const string RESTORE_FAILED = "RESTORE_FAILED";
    public const string RESTORE_SUCCEEDED = "RESTORE_SUCCEEDED";
    public const string PURCHASE_FAILED = "PURCHASE_FAILED";
    public const string PURCHASE_SUCCEEDED = "PURCHASE_SUCCEEDED";

    // CONSTRUCTORS
    public ErrorInApp()
        : base()
    {
    }
    public ErrorInApp(string _name)
        : base(_name)
    {
    }
    public ErrorInApp(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        // Runs first, so the title below, and the message for a matched name, replace what the
        // base set.
        base.setInfo();

        title = TextManager.GetText("error_popup_inapp_title");

        // A name outside the four constants keeps whatever message base.setInfo left, but still
        // gets the in-app title.
        switch (name)
        {
            // RESTORE INAPP
            case RESTORE_FAILED: message = TextManager.GetText("error_popup_inapp_restore_failed"); break;
            case RESTORE_SUCCEEDED: message = TextManager.GetText("error_popup_inapp_restore_succeeded"); break;
            // PURCHASE INAPP
            case PURCHASE_FAILED: message = TextManager.GetText("error_popup_inapp_purchase_failed"); break;
            case PURCHASE_SUCCEEDED: message = TextManager.GetText("error_popup_inapp_purchase_succeeded"); break;
        }
    }
}
