/*
 * Request error whose title and message come from TextManager keys chosen by the error name.
 */
using System.Collections.Generic;

public class ErrorRequest : Error
{

	public const string REQUEST_FAILED = "REQUEST_FAILED";
	public const string MISSING_TOKEN = "MISSING_TOKEN";
	public const string INVALID_TOKEN = "INVALID_TOKEN";
	public const string WWW_FAIL = "WWW_FAIL";
	public const string MAINTENANCE = "MAINTENANCE";

	public ErrorRequest()
	{
	}

	public ErrorRequest(string _name) : base(_name)
	{
	}

	public ErrorRequest(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{
	}

	protected override void setInfo()
	{
		base.setInfo();
		title = TextManager.GetText("error_request_title");
		// Only WWW_FAIL and MAINTENANCE get their own text, and MAINTENANCE also replaces the
		// title. Every other name, including REQUEST_FAILED, MISSING_TOKEN and INVALID_TOKEN, gets
		// the generic failure message.
		switch (name)
		{
			case WWW_FAIL:
				message = TextManager.GetText("error_request_www_failed");
				break;
			case MAINTENANCE:
				title = TextManager.GetText("error_request_www_maintenance_title");
				message = TextManager.GetText("error_request_www_maintenance_desc");
				break;
			default:
				message = TextManager.GetText("error_request_failed");
				break;
		}
	}
}
