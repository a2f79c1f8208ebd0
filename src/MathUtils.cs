/*
 * Small numeric helpers: the smallest power of two at least n, and parsing a vector written as
 * "(x, y, z)".
 */
using UnityEngine;
using System;
using System.Globalization;

public class MathUtils : MonoBehaviour
{
    /// <summary>
    /// Doubles from 1 until the value reaches n, so n = 5 gives 8, n = 8 gives 8, and n of 1 or
    /// less gives 1.
    /// </summary>
    public static int getNextPowerOf2(int n)
    {
        int p = 1;
        while (p < n) p *= 2;
        return p;
    }

    /// <summary>
    /// Expects one opening and one closing character around three comma-separated numbers read with
    /// the invariant culture. For "(1.5, 2, 3)", x is Substring(1, 3) = "1.5", y is " 2" and z is "
    /// 3"; decimal parsing allows their leading spaces.
    /// </summary>
    public static Vector3 Vector3FromString(string Vector3string)
    {
        int index = 1;
        int find_index = Vector3string.IndexOf(",");
        int newIndex = find_index;
        decimal x = Convert.ToDecimal(Vector3string.Substring(index, find_index - 1), CultureInfo.InvariantCulture);
        index = newIndex + 1;
        find_index = Vector3string.IndexOf(",", index);
        newIndex += find_index;
        decimal y = Convert.ToDecimal(Vector3string.Substring(index, find_index - index), CultureInfo.InvariantCulture);
        index = Vector3string.LastIndexOf(",") + 1;
        find_index = Vector3string.Length - index - 1;
        decimal z = Convert.ToDecimal(Vector3string.Substring(index, find_index), CultureInfo.InvariantCulture);

        return new Vector3((float)x, (float)y, (float)z);
    }
}
