using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The arrays of the 28 game's messages travel as plain strings: the items joined by ',', one per
/// seat in seat order (an empty seat is an empty item), and a dictionary of arrays as entries
/// joined by ';', each its key, ':' and its items. For example "0:3,5;1:;2:7".
/// </summary>
public static class Format28
{
    public static T[] ToArray<T>(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new T[0];
        }
        string[] items = text.Split(',');
        T[] array = new T[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            array[i] = (T)Convert.ChangeType(items[i], typeof(T), CultureInfo.InvariantCulture);
        }
        return array;
    }

    /// <summary>
    /// A key with no items maps to null.
    /// </summary>
    public static Dictionary<TKey, TValue[]> GetArrayDictionary<TKey, TValue>(string text)
    {
        Dictionary<TKey, TValue[]> dictionary = new Dictionary<TKey, TValue[]>();
        if (string.IsNullOrEmpty(text))
        {
            return dictionary;
        }
        foreach (string entry in text.Split(';'))
        {
            int colon = entry.IndexOf(':');
            TKey key = (TKey)Convert.ChangeType(entry.Substring(0, colon), typeof(TKey), CultureInfo.InvariantCulture);
            string items = entry.Substring(colon + 1);
            dictionary[key] = items.Length == 0 ? null : ToArray<TValue>(items);
        }
        return dictionary;
    }
}
