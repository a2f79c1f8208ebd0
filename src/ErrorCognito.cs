/*
 * A service error with one code. setInfo sets a localized title, and adds a localized message only
 * when the name equals its ERROR constant.
 */
using System.Collections.Generic;

public class ErrorCognito : Error{

	public const string ERROR = "COGNITO_ERROR";

	public ErrorCognito(string _name):base(_name){}
	public ErrorCognito(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("error_cognito_title");
		switch(name){
		case ERROR: message = TextManager.GetText("error_cognito_error"); break;
		}
	}
}
