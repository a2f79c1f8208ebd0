/*
 * List of item names copied from a given list, with lookups by name or by an item's ToString()
 * text.
 */
using System.Collections.Generic;

public class UserInApp : List<string>
{
	public UserInApp()
	{
	}

	public UserInApp(List<string> data)
	{
		foreach (string item in data)
		{
			Add(item);
		}
	}

	public bool HasItem(IAPItem item)
	{
		return Contains(item.ToString());
	}

	public bool HasItem(string item)
	{
		return Contains(item);
	}
}
