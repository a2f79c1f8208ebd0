/*
 * An error for an empty nickname. It reuses the request-account title key, and sets the
 * nickname-empty message only when the name is EMPTY.
 */
using System.Collections.Generic;

public class ErrorNicknameEmpty : Error{

	public const string EMPTY = "EMPTY";
	
	public ErrorNicknameEmpty(){}
	public ErrorNicknameEmpty(string _name):base(_name){}
	public ErrorNicknameEmpty(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("error_request_account_title");
		switch(name){
		case EMPTY: message = TextManager.GetText("error_account_nickname_empty"); break;
		}
	}
}
