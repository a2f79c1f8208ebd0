/*
 * An error shown when no video is available. It uses the ad popup title, and sets the
 * popup_ad_no_video message only for the NO_VIDEO name.
 */
using System.Collections.Generic;

public class ErrorFyberNoVideo : Error{

	public const string NO_VIDEO = "NO_VIDEO";
	
	public ErrorFyberNoVideo(){}
	public ErrorFyberNoVideo(string _name):base(_name){}
	public ErrorFyberNoVideo(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
		title = TextManager.GetText("popup_ad_title");
		switch(name){
		case NO_VIDEO: message = TextManager.GetText("popup_ad_no_video"); break;
		}
	}
}
