/*
 * A service error with one code. setInfo sets a localized title, and adds a localized message only
 * when the name equals its ERROR constant.
 */
using System.Collections.Generic;

public class ErrorSNS : Error{

	public const string ERROR = "SNS_ERROR";
	
	public ErrorSNS(string _name):base(_name){}
	public ErrorSNS(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("error_sns_title");
		switch(name){
		case ERROR: message = TextManager.GetText("error_sns_error"); break;
		}
	}
}
