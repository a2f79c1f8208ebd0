/*
 * Typed readers and writers over string-keyed object dictionaries, such as parsed JSON. Each
 * getter first checks for a null dictionary, a missing key and a null value. In any of those cases
 * it returns a neutral default: 0, false, an empty string or collection, white, a fresh object or
 * a no-op action. Numeric and boolean getters also turn a failed conversion into that default,
 * while the cast-based getters let a wrong type throw.
 */
using System;
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;

public static class DictionaryUtils
{
    public static string getString(this Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return string.Empty;
        if (dict[key] == null) return string.Empty;
        return dict[key].ToString();
    }

    /// <summary>
    /// The value is read through its text, so a boxed long 42 gives 42, while text such as "3.5" or
    /// a number beyond the int range fails to parse and gives 0.
    /// </summary>
    public static int getInt(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return 0;
        if (dict[key] == null) return 0;
        try
        {
            return int.Parse(dict[key].ToString());
        }
        catch { return 0; }
    }

    /// <summary>
    /// Convert.ToInt64 takes boxed numbers directly and rounds fractions to the nearest even
    /// integer, so a double 3.6 gives 4 and 2.5 gives 2; text that is no number gives 0.
    /// </summary>
    public static long getLong(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return 0;
        if (dict[key] == null) return 0;
        try
        {
            return System.Convert.ToInt64(dict[key]);
        }
        catch { return 0; }
    }

    /// <summary>
    /// An existing key is overwritten, so calling twice with the same key keeps only the last
    /// value.
    /// </summary>
    public static void setInt(Dictionary<string, object> dict, string key, int value)
    {
        if (dict == null) dict = new Dictionary<string, object>();
        if (!dict.ContainsKey(key))
            dict.Add(key, value);
        else dict[key] = value;
    }

    public static void setString(Dictionary<string, object> dict, string key, string value)
    {
        if (dict == null) dict = new Dictionary<string, object>();
        if (!dict.ContainsKey(key))
            dict.Add(key, value);
        else dict[key] = value;
    }

    public static float getFloat(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return 0;
        if (dict[key] == null) return 0;
        try
        {
            // Read with the invariant culture, as JSON writes numbers, whatever the device's locale.
            return float.Parse(System.Convert.ToString(dict[key], System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
        }
        catch { return 0; }
    }

    /// <summary>
    /// bool.Parse accepts "true" or "false" in any letter case, so a boxed True works, while 1 or
    /// "yes" gives false.
    /// </summary>
    public static bool getBool(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return false;
        if (dict[key] == null) return false;
        try
        {
            return bool.Parse(dict[key].ToString());
        }
        catch { return false; }
    }

    /// <summary>
    /// Missing or null entries yield a new plain object rather than null, so a null test cannot
    /// tell such a placeholder from a stored value.
    /// </summary>
    public static object getObject(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return new object();
        if (dict[key] == null) return new object();
        return dict[key];
    }

    /// <summary>
    /// Anything other than a nested Dictionary&lt;string, object&gt;, such as a list or a number,
    /// also yields a new empty dictionary, so the result is never null.
    /// </summary>
    public static Dictionary<string, object> getDictionary(this Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return new Dictionary<string, object>();
        if (dict[key] == null) return new Dictionary<string, object>();
        if (!(dict[key] is Dictionary<string, object>)) return new Dictionary<string, object>();
        Dictionary<string, object> temp = dict[key] as Dictionary<string, object>;
        if (temp == null) return new Dictionary<string, object>();
        return temp;
    }

    public static Dictionary<string, string> getDictionaryString(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return new Dictionary<string, string>();
        if (dict[key] == null) return new Dictionary<string, string>();
        Dictionary<string, string> temp = new Dictionary<string, string>();
        // Parsed JSON objects map strings to objects; a value that is no map yields an empty dictionary.
        if (!(dict[key] is System.Collections.IDictionary)) return new Dictionary<string, string>();
        // Each key and value is copied as its ToString text, so a nested number 5 becomes "5".
        foreach (System.Collections.DictionaryEntry entry in (System.Collections.IDictionary)dict[key])
        {
            temp.Add(entry.Key.ToString(), entry.Value.ToString());
        }
        return temp;
    }

    /// <summary>
    /// Only a List&lt;object&gt; is returned as it is, so changes to the result change the stored
    /// list; any other type gives a new empty list.
    /// </summary>
    public static List<object> getList(this Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return new List<object>();
        if (dict[key] == null) return new List<object>();
        List<object> temp = dict[key] as List<object>;
        if (temp == null) return new List<object>();
        return temp;
    }

    public static List<string> getListString(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return new List<string>();
        if (dict[key] == null) return new List<string>();
        List<string> temp = new List<string>();
        // This goes through getList, so a value that is not a List<object> yields an empty result
        // here too.
        foreach (object entry in getList(dict, key))
        {
            temp.Add(entry.ToString());
        }
        return temp;
    }

    public static List<int> getListInt(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return new List<int>();
        if (dict[key] == null) return new List<int>();
        List<int> temp = new List<int>();
        // Each entry goes through int.Parse with no try block, so, unlike with getInt, an entry
        // such as "x" or "1.5" throws to the caller.
        foreach (object entry in getList(dict, key))
        {
            temp.Add(int.Parse(entry.ToString()));
        }
        return temp;
    }

    /// <summary>
    /// This is a direct unboxing cast, so the stored value must be a Color; white comes back only
    /// when the key is missing or null.
    /// </summary>
    public static Color getColor(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return Color.white;
        if (dict[key] == null) return Color.white;
        return (Color)dict[key];
    }

    /// <summary>
    /// The new() constraint supplies the fresh T returned for a missing or null entry; a present
    /// value is cast directly to T, so another type throws InvalidCastException.
    /// </summary>
    public static T getGenericObj<T>(Dictionary<string, object> dict, string key) where T : new()
    {
        if (dict == null || !dict.ContainsKey(key)) return  new T();
        if (dict[key] == null) return new T();
        return (T)dict[key];
    }

    /// <summary>
    /// Missing entries yield an empty lambda, so the result can be invoked without a null check.
    /// </summary>
    public static Action getSystemAction(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return () => { };
        if (dict[key] == null) return () => { };
        return (Action)dict[key];
    }

    public static Action<T> getSystemAction<T>(Dictionary<string, object> dict, string key)
    {
        if (dict == null || !dict.ContainsKey(key)) return (T obj) => { };
        if (dict[key] == null) return (T obj) => { };
        return (Action<T>)dict[key];
    }
}
