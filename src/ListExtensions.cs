/*
 * In-place list helpers built on Unity's random generator and the default equality comparer:
 * shuffling, random picking, and removing nulls or duplicates.
 */
using System.Collections;
using System.Collections.Generic;

public static class ListExtensions
{
    // Info: this uses Fischer-Yates shuffle
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            T temp = list[i];
            // The int overload of Range excludes its upper bound, so rand lies in i..Count-1, and
            // an element may stay where it is.
            int rand = UnityEngine.Random.Range(i, list.Count);
            list[i] = list[rand];
            list[rand] = temp;
        }
    }

    public static T GetRandom<T>(this IList<T> list)
    {
        // An empty list gives default(T), which is null for reference types and 0 for numbers.
        if (list.Count == 0) return default(T);
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static void RemoveNull<T>( this List<T> list )
    {
        int i = 0;
        // The index moves on only when nothing was removed, because RemoveAt shifts the next
        // element into slot i.
        while ( i < list.Count )
        {
            if ( list[i] == null )
            {
                list.RemoveAt( i );
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// An element is removed whenever an equal one exists elsewhere, so the last occurrence
    /// survives: [a, b, a] loses index 0 and becomes [b, a]. Each pass scans the whole list.
    /// </summary>
    public static void Distinct<T>(this List<T> list)
    {
        int i = 0;
        while (i < list.Count)
        {
            bool removed = false;
            int j = 0;
            foreach (T entry in list)
            {
                if (i != j && EqualityComparer<T>.Default.Equals(list[i], entry))
                {
                    removed = true;
                    break;
                }
                j++;
            }

            // The removal waits until after the foreach, because changing a List while it is being
            // enumerated throws.
            if (removed) list.RemoveAt(i);
            else i++;
        }
    }
}
