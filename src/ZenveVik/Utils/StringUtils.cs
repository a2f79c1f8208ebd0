/*
 * String helpers: capitalize the first character, replace the first match, format without
 * throwing, and cut text at a marker.
 */
using System;

namespace ZenveVik.Utils
{
    public static class StringUtils
    {
        public static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            char[] a = s.ToCharArray();
            a[0] = char.ToUpper(a[0]);
            return new string(a);
        }

        public static string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        public static string Format(this string text, params object[] values)
        {
            // A malformed format or too few values leaves the text unchanged: "Hi {0}".Format(3)
            // gives "Hi 3", while "Hi {x}" stays as it is.
            try { text = String.Format(text, values); } catch { };
            return text;
        }

        /// <summary>
        /// Returns the text unchanged if needle is absent; otherwise returns the part before its
        /// first occurrence, or the part starting with it. For ("abc#def", "#"), that gives "abc"
        /// or "#def".
        /// </summary>
        public static string strstr(string hayStack, string needle, bool beforeNeedle)
        {
            if (hayStack.IndexOf(needle) < 0)
            {
                return hayStack;
            }

            if (beforeNeedle)
            {
                return hayStack.Substring(0, hayStack.IndexOf(needle));
            }

            return hayStack.Substring(hayStack.IndexOf(needle));
        }
    }
}
