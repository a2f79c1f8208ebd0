/*
 * An error for the DEFY code. Its localized message is formatted with the "nickname" value read
 * from the error's data, so it should be built with data that holds that key.
 */
using System.Collections.Generic;
using ZenveVik.Utils;

public class ErrorDefy : Error{

	public const string DEFY = "DEFY";
	
	public ErrorDefy(){}
	public ErrorDefy(string _name):base(_name){}
	public ErrorDefy(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("error_defy_title");
		switch(name){
		case DEFY: message = StringUtils.Format( TextManager.GetText("error_defy_defy"), getString("nickname")); break;
		}
	}
}
