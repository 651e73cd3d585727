using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public static class CommonMethods
{
    // Round-trip date format (see CommonExtensions.IndependentFormat).
    internal const string INDEPENDENT_DATE_FORMAT = "o";

    private static readonly string[] WRITTEN_UNITS =
    {
        "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE",
        "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN"
    };

    private static readonly string[] WRITTEN_TENS =
    {
        "", "", "TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY"
    };

    public static DateTime ReadIndependentDate(this string date)
    {
        return DateTime.ParseExact(date, INDEPENDENT_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public static IEnumerator WaitForUnscaledSeconds(float seconds)
    {
        float elapsed = 0f;
        while (elapsed < seconds)
        {
            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }
    }

    public static bool RandomBool(float probability)
    {
        return UnityEngine.Random.value < probability;
    }

    public static string GetPriceAsStringWith99(int price)
    {
        return price + ".99";
    }

    // A score above the cheat range (per point of the best points multiplier) is not believable: it is cut down to the top of the normal range.
    public static int FilterScoreWithMaxRanges(int score, int pointsMultiplier, int maxScorePerMultiplier, int cheatScorePerMultiplier)
    {
        if (score > cheatScorePerMultiplier * pointsMultiplier)
        {
            return maxScorePerMultiplier * pointsMultiplier;
        }

        return score;
    }

    // Turns every "\U" + 8 hex digits escape into its character, e.g. "\\U00090001".
    public static string DecodeUTF16(string text)
    {
        return Regex.Replace(text, @"\\U([0-9A-Fa-f]{8})", match => char.ConvertFromUtf32(Convert.ToInt32(match.Groups[1].Value, 16)));
    }

    public static string IntegerToWritten(int number)
    {
        if (number < 0 || number >= 100)
        {
            return number.ToString();
        }

        if (number < WRITTEN_UNITS.Length)
        {
            return WRITTEN_UNITS[number];
        }

        string tens = WRITTEN_TENS[number / 10];
        return number % 10 == 0 ? tens : tens + " " + WRITTEN_UNITS[number % 10];
    }

    // True for screens of 2:1 or longer (18:9, 19.5:9 ...), in either orientation.
    public static bool Is2_1Ratio()
    {
        float longSide = Math.Max(Screen.width, Screen.height);
        float shortSide = Math.Min(Screen.width, Screen.height);
        return longSide / shortSide >= 2f;
    }
}
