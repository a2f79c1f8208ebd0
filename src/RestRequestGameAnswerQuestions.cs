/// <summary>
/// No field of the reply is read; its data stays in dataJSON.
/// </summary>
public class RestRequestGameAnswerQuestions : RestRequestDefault
{
    public RestRequestGameAnswerQuestions()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_GAME_ANSWER_QUESTIONS
        )
    {
    }
}
