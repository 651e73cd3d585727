/*
 * Extension helpers for lists, integers, strings, colours, vectors and dates. The random picks use
 * UnityEngine.Random, so they follow its state. RandomWithProbability works with
 * ObjectWithProbability weights, and IndependentFormat pairs with
 * CommonMethods.ReadIndependentDate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class CommonExtensions
{
    public static T RandomElement<T>(this List<T> list)
    {
        // The integer Random.Range excludes its maximum, so the index runs from 0 to Count - 1; an
        // empty list gives index 0 and the indexer throws.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Weights of zero or below are skipped in both passes. With weights 1, 0 and 3 the total is 4:
    /// a draw of 0 returns the first item, and draws 1 to 3 become 0 to 2 after subtracting 1,
    /// which returns the third.
    /// </summary>
    public static T RandomWithProbability<T>(this List<ObjectWithProbability<T>> objects)
    {
        int totalWeight = 0;
        foreach (ObjectWithProbability<T> item in objects)
        {
            if (item.Weight > 0)
            {
                totalWeight += item.Weight;
            }
        }

        int draw = UnityEngine.Random.Range(0, totalWeight);
        foreach (ObjectWithProbability<T> item in objects)
        {
            if (item.Weight <= 0)
            {
                continue;
            }

            if (draw < item.Weight)
            {
                return item.Value;
            }

            draw -= item.Weight;
        }

        // Reached only when no item has a positive weight, so the total and the draw are 0.
        return default(T);
    }

    public static T Last<T>(this List<T> list)
    {
        // Throws on an empty list, because the index becomes -1.
        return list[list.Count - 1];
    }

    public static bool HasUniqueElements<T>(this List<T> list)
    {
        return list.GetNotUniqueElementSearchResult() == null;
    }

    public static UniqueElementsSearchResult GetNotUniqueElementSearchResult<T>(this List<T> list)
    {
        // Returns the index of the first repeat: for a, b, a that is index 2 with value a; it
        // returns null when every element is new.
        HashSet<T> seen = new HashSet<T>();
        for (int i = 0; i < list.Count; i++)
        {
            if (!seen.Add(list[i]))
            {
                return new UniqueElementsSearchResult(i, list[i]);
            }
        }

        return null;
    }

    public static int RoundWithGranulation(this int value, int granulation)
    {
        // 37 with granulation 5 gives 7.4, rounds to 7 and returns 35; for an exact half, 25 with
        // 10 gives 2.5 and becomes 30, and -25 becomes -30.
        return (int)Math.Round((double)value / granulation, MidpointRounding.AwayFromZero) * granulation;
    }

    public static void SetActive(this List<GameObject> gameObjects, bool active)
    {
        foreach (GameObject gameObject in gameObjects)
        {
            gameObject.SetActive(active);
        }
    }

    public static string ToString<T>(this List<T> list, string separator)
    {
        return string.Join(separator, list);
    }

    public static List<T> Split<T>(this string text, char separator)
    {
        List<T> result = new List<T>();
        foreach (string part in text.Split(separator))
        {
            // The invariant culture makes "1.5" parse the same on any device locale; a part that
            // cannot convert, such as the empty part in "1,,2", throws.
            result.Add((T)Convert.ChangeType(part, typeof(T), CultureInfo.InvariantCulture));
        }

        return result;
    }

    /// <summary>
    /// Colour and vector values are structs, so these return changed copies and leave the original
    /// as it was.
    /// </summary>
    public static Color ChangeA(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    public static Vector2 ChangeX(this Vector2 vector, float x)
    {
        return new Vector2(x, vector.y);
    }

    public static Vector2 ChangeY(this Vector2 vector, float y)
    {
        return new Vector2(vector.x, y);
    }

    public static Vector3 ChangeY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    /// <summary>
    /// Culture-independent date text that keeps its kind (local or UTC).
    /// </summary>
    public static string IndependentFormat(this DateTime date)
    {
        return date.ToString(CommonMethods.INDEPENDENT_DATE_FORMAT, CultureInfo.InvariantCulture);
    }

    public static void DebugLog<T>(this T value, string message)
    {
        Debug.Log(message + ": " + value);
    }
}
