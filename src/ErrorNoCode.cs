/*
 * Error raised when no code is entered; it shows the redeem no-code text with an empty title.
 */
using System.Collections.Generic;

public class ErrorNoCode : Error
{
    public const string EMPTY = "EMPTY";

    // CONSTRUCTORS
    public ErrorNoCode()
        : base()
    {
    }
    public ErrorNoCode(string _name)
        : base(_name)
    {
    }
    public ErrorNoCode(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = string.Empty;

        // Only EMPTY sets a message, and any other name keeps the base message.
        switch (name)
        {
            case EMPTY: message = TextManager.GetText("error_redeem_nocode"); break;
        }
    }
}
