using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MiniJSON;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Persistent key/value store, kept as one JSON file under Application.persistentDataPath. It
	/// is read when first used and written on every change.
	/// </summary>
	public class DataManagement : Singleton<DataManagement>
	{
		/// <summary>
		/// A stored value; an absent key reads as "", 0 and false.
		/// </summary>
		public class Item
		{
			public readonly string Value;

			public Item(string value)
			{
				Value = value;
			}

			public int Int
			{
				get
				{
					int result;
					int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
					return result;
				}
			}

			public int PosInt { get { return Math.Max(0, Int); } }

			public float Float
			{
				get
				{
					float result;
					float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
					return result;
				}
			}

			public float PosFloat { get { return Math.Max(0f, Float); } }

			/// <summary>
			/// True for any non-zero integer; Set stores a bool as 1 or 0.
			/// </summary>
			public bool Bool { get { return Int != 0; } }
		}

		private readonly string _path = Path.Combine(Application.persistentDataPath, "DataManagement.json");
		private readonly Dictionary<string, object> _data;

		public DataManagement()
		{
			_data = (File.Exists(_path) ? Json.Deserialize(File.ReadAllText(_path)) as Dictionary<string, object> : null)
				?? new Dictionary<string, object>();
		}

		public Item Get(string key)
		{
			object value;
			return new Item(_data.TryGetValue(key, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : "");
		}

		public Item Get(string key, int defaultValue)
		{
			return CheckItem(key) ? Get(key) : new Item(defaultValue.ToString(CultureInfo.InvariantCulture));
		}

		public void Set(string key, string value)
		{
			_data[key] = value;
			ForceSaving();
		}

		public void Set(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public void Set(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public void Set(string key, bool value)
		{
			Set(key, value ? 1 : 0);
		}

		public bool CheckItem(string key)
		{
			return _data.ContainsKey(key);
		}

		public void Remove(string key)
		{
			if (_data.Remove(key))
			{
				ForceSaving();
			}
		}

		public void Reset()
		{
			_data.Clear();
			ForceSaving();
		}

		public void ForceSaving()
		{
			File.WriteAllText(_path, Json.Serialize(_data));
		}
	}
}
