/// <summary>
/// No field of the reply is read; its data stays in dataJSON.
/// </summary>
public class RestRequestQuestionsGet : RestRequestDefault
{
    public RestRequestQuestionsGet()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_QUESTIONS_GET
        )
    {
    }
}
