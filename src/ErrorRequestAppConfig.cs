/*
 * Error for the app configuration request, with no names or text of its own beyond those of
 * ErrorRequest.
 */
using System.Collections.Generic;

public class ErrorRequestAppConfig : ErrorRequest
{
	// CONSTRUCTORS
	public ErrorRequestAppConfig()
        : base()
    {
    }
	public ErrorRequestAppConfig(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAppConfig(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }
}
