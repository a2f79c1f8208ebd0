using System.Collections.Generic;

/// <summary>
/// A named error with its popup title and message. Subclasses fill title and message by name in
/// setInfo, which runs again when the name changes.
/// </summary>
public class Error
{
	public const string NONE = "none";

	public string name;
	public string title;
	public string message;

	private Dictionary<string, object> data;

	public Error() : this(NONE)
	{
	}

	public Error(string _name) : this(_name, null)
	{
	}

	public Error(string _name, Dictionary<string, object> _data)
	{
		name = _name;
		data = _data;
		setInfo();
	}

	/// <summary>
	/// No title; the message is the name until a subclass sets a text for it.
	/// </summary>
	protected virtual void setInfo()
	{
		title = string.Empty;
		message = name;
	}

	public Error setName(string _name)
	{
		name = _name;
		setInfo();
		return this;
	}

	public string getMessage()
	{
		return message;
	}

	public void setMessage(string _message)
	{
		message = _message;
	}

	public string getString(string key)
	{
		return data.getString(key);
	}
}
