using System;

/// <summary>
/// What the server info popup does when its button is pressed.
/// </summary>
public abstract class ServerInfoBehaviour
{
	public event Action callbackBtn1;

	public void PressBtn1()
	{
		if (callbackBtn1 != null) callbackBtn1();
	}
}
