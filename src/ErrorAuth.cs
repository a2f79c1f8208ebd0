/*
 * An authentication error. setInfo runs the base setup, sets a localized title, and picks a
 * localized message for the ERROR, CANCEL or NOT_INITIALISED name. Any other name leaves the
 * message as this override found it.
 */
using System.Collections.Generic;

public class ErrorAuth : Error{

	public const string ERROR = "ERROR";
	public const string CANCEL = "CANCEL";
	public const string NOT_INITIALISED = "NOT_INITIALISED";

	public ErrorAuth(string _name):base(_name){}
	public ErrorAuth(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("error_auth_title");
		switch(name){
		case ERROR: message = TextManager.GetText("error_auth_error"); break;
		case CANCEL: message = TextManager.GetText("error_auth_cancel"); break;
		case NOT_INITIALISED: message = TextManager.GetText("error_auth_not_initialised"); break;
		}
	}
}
