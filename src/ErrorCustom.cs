/*
 * An error that carries a message supplied by the caller through setMessage. Its setInfo only runs
 * the base behaviour and adds no title or text lookup.
 */
using System.Collections.Generic;

public class ErrorCustom : Error{

	public const string EMPTY = "EMPTY";

	public ErrorCustom(){}
	public ErrorCustom(string message){
		setMessage(message);
	}
	public ErrorCustom(string _name, Dictionary<string, object> _data):base(_name, _data){}
	
	protected override void setInfo(){
		base.setInfo();
	}
}
