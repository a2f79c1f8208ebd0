/// <summary>
/// Plain request: the reply's data stays in dataJSON and no user is read.
/// </summary>
public class RestRequestDefault : RestRequest
{
    public RestRequestDefault(string _baseUri, METHOD _method, string _uri)
        : base(_baseUri, _method, _uri)
    {
    }
}
