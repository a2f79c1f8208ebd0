/*
 * Extends ErrorAuth: its setup runs first, then the title is replaced. Only ERROR gets a new
 * message; CANCEL and NOT_INITIALISED keep ErrorAuth's text under this title.
 */
using System.Collections.Generic;

public class ErrorFB : ErrorAuth{
	
	public ErrorFB(string _name):base(_name){}
	public ErrorFB(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("error_fb_title");
		switch(name){
		case ERROR: message = TextManager.GetText("error_fb_error"); break;
		}
	}
}
