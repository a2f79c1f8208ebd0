using System.Collections.Generic;

/// <summary>
/// Base of the server-side records: a JSON dictionary with typed getters that fall back to a
/// default on a missing key.
/// </summary>
public class DataObject
{
	public Dictionary<string, object> data = new Dictionary<string, object>();

	public DataObject()
	{
		setDefaultValues();
	}

	public DataObject(Dictionary<string, object> _data)
	{
		data = _data;
	}

	/// <summary>
	/// Keys of the JSON override the default values.
	/// </summary>
	public DataObject(string json) : this()
	{
		updateData(MiniJSON.Json.Deserialize(json) as Dictionary<string, object>);
	}

	public static T create<T>(Dictionary<string, object> jData) where T : DataObject, new()
	{
		T instance = new T();
		instance.data = jData;
		instance.onCreated();
		instance.buildData();
		return instance;
	}

	protected virtual void setDefaultValues()
	{
	}

	protected virtual void onCreated()
	{
	}

	protected virtual void buildData()
	{
	}

	public void updateData(Dictionary<string, object> newData)
	{
		foreach (KeyValuePair<string, object> pair in newData)
			data[pair.Key] = pair.Value;
	}

	public virtual string ToJson()
	{
		return MiniJSON.Json.Serialize(data);
	}

	public int getId()
	{
		return getInt("id");
	}

	public string getString(string key)
	{
		return data.getString(key);
	}

	public int getInt(string key)
	{
		return DictionaryUtils.getInt(data, key);
	}

	public long getLong(string key)
	{
		return DictionaryUtils.getLong(data, key);
	}

	public float getFloat(string key)
	{
		return DictionaryUtils.getFloat(data, key);
	}

	public Dictionary<string, object> getDictionary(string key)
	{
		return data.getDictionary(key);
	}

	public List<object> getList(string key)
	{
		return data.getList(key);
	}

	/// <summary>
	/// A stored list is converted once and kept, so items added to the result stay in data.
	/// </summary>
	public List<string> getListString(string key)
	{
		List<string> list = (data.ContainsKey(key) ? data[key] : null) as List<string>;
		if (list == null && data.ContainsKey(key))
			data[key] = list = DictionaryUtils.getListString(data, key);
		return list ?? new List<string>();
	}

	public void setString(string key, string value)
	{
		DictionaryUtils.setString(data, key, value);
	}

	public void setInt(string key, int value)
	{
		DictionaryUtils.setInt(data, key, value);
	}
}
