/*
 * Base for account requests: parseData turns the response's "user" object into a User on the user
 * field, then runs the default parsing.
 */
using System.Collections.Generic;

public class RestRequestAccount : RestRequestDefault
{
    public User user;

    public RestRequestAccount(string _baseUri, METHOD _method, string _uri)
        : base(_baseUri, _method, _uri)
    {
    }

    protected override void parseData()
    {
        Dictionary<string, object> jsonObj = dataJSON as Dictionary<string, object>;
        Dictionary<string, object> userJson = jsonObj.getDictionary("user");
        user = DataObject.create<User>(userJson);
        base.parseData();
    }
}
