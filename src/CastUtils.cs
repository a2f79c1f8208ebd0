/*
 * Converts loosely typed values into a string or a list of strings, and gives an empty result
 * instead of null when the input is missing or of another type.
 */
using System;
using System.Collections.Generic;

public class CastUtils
{
    public static string getString(object value)
    {
        if (value == null) return String.Empty;
        return value.ToString();
    }

    public static List<string> getListString(object value)
    {
        if (value == null) return new List<string>();
        if (!(value is List<string>)) return new List<string>();
        return value as List<string>;
    }
}
