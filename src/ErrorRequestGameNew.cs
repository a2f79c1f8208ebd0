/*
 * Error for starting a new game, covering no free slot, too little SP energy, an invalid opponent,
 * a double personality and an opponent already defied, all under the new-game title.
 */
using System.Collections.Generic;

public class ErrorRequestGameNew : ErrorRequestGame
{
    public const string YOU_NO_SLOT_AVAILABLE = "YOU_NO_SLOT_AVAILABLE";
    public const string NOT_ENOUGH_SP_ENERGY = "NOT_ENOUGH_SP_ENERGY";
    public const string INVALID_OPPONENT = "INVALID_OPPONENT";
    public const string DOUBLE_PERSONALITY = "DOUBLE_PERSONALITY";
    public const string ALREADY_DEFIED = "ALREADY_DEFIED";

    // CONSTRUCTORS
    public ErrorRequestGameNew()
        : base()
    {
    }
    public ErrorRequestGameNew(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGameNew(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_game_new_title");

        // INVALID_OPPONENT has no case, so it keeps the base message.
        switch (name)
        {
            // This text key differs from the one ErrorRequestGameDefyAccept uses for the same
            // name.
            case YOU_NO_SLOT_AVAILABLE: message = TextManager.GetText("error_request_game_new_no_slot"); break;
            case DOUBLE_PERSONALITY: message = TextManager.GetText("error_request_game_new_double_pers"); break;
            case ALREADY_DEFIED: message = TextManager.GetText("error_request_game_new_already_defy"); break;
            // Shares its text key with NOT_ENOUGH_SP_ENERGY in ErrorRequestQuestionsGet.
            case NOT_ENOUGH_SP_ENERGY: message = TextManager.GetText("error_request_questionsget_no_sp_energy"); break;
        }
    }
}
