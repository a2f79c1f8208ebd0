/*
 * Error for fetching questions that maps missing ids, too few or no questions, too little SP
 * energy and a missing SP energy config to text. It sets no title, so whatever ErrorRequest gives
 * is kept.
 */
using System.Collections.Generic;

public class ErrorRequestQuestionsGet : ErrorRequest
{
	public const string NO_QUESTIONS_AVAILABLE = "NO_QUESTIONS_AVAILABLE";
	public const string NOT_ENOUGH_SP_ENERGY = "NOT_ENOUGH_SP_ENERGY";
    public const string NOT_ENOUGH_QUESTIONS_AVAILABLE = "NOT_ENOUGH_QUESTIONS_AVAILABLE";
    public const string MISSING_IDS = "MISSING_IDS";
    public const string MISSING_SP_ENERGY_CONFIG = "MISSING_SP_ENERGY_CONFIG";

    // CONSTRUCTORS
    public ErrorRequestQuestionsGet()
        : base()
    {
    }
	public ErrorRequestQuestionsGet(string _name)
        : base(_name)
    {
    }
	public ErrorRequestQuestionsGet(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        // Names outside these five keep the base message.
        switch (name)
        {
            case MISSING_IDS: message = TextManager.GetText("error_request_missing_ids"); break;
            case NOT_ENOUGH_QUESTIONS_AVAILABLE: message = TextManager.GetText("error_request_not_enough_questions"); break;
            case NO_QUESTIONS_AVAILABLE: message = TextManager.GetText("error_request_np_questions"); break;
            // Uses the same text key that ErrorRequestGameNew uses for its NOT_ENOUGH_SP_ENERGY.
            case NOT_ENOUGH_SP_ENERGY: message = TextManager.GetText("error_request_questionsget_no_sp_energy"); break;
            case MISSING_SP_ENERGY_CONFIG: message = TextManager.GetText("error_request_missing_sp_energy_config"); break;
        }
    }
}
