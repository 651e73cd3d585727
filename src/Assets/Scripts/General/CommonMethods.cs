/*
 * Static helpers: round-trip date parsing that matches IndependentFormat, a wait on unscaled time,
 * a random bool, price text, score capping, decoding of \U escapes, and English words for 0 to 99.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public static class CommonMethods
{
    /// <summary>
    /// The "o" round-trip format keeps the date's kind and offset, and with RoundtripKind parsing
    /// gives back UTC as UTC and local as local.
    /// </summary>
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

    /// <summary>
    /// Counts unscaled time, so it keeps running while Time.timeScale is 0; zero or negative
    /// seconds end it without waiting a frame.
    /// </summary>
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
        // For example 4 gives "4.99".
        return price + ".99";
    }

    /// <summary>
    /// Cuts a score above the cheat range down to the top of the normal range.
    /// </summary>
    public static int FilterScoreWithMaxRanges(int score, int pointsMultiplier, int maxScorePerMultiplier, int cheatScorePerMultiplier)
    {
        // With multiplier 2, max 1000 and cheat 1500, a score of 3500 is above 3000 and becomes
        // 2000, while 2800 is kept.
        if (score > cheatScorePerMultiplier * pointsMultiplier)
        {
            return maxScorePerMultiplier * pointsMultiplier;
        }

        return score;
    }

    public static string DecodeUTF16(string text)
    {
        // Each \U with eight hex digits becomes its character, as a surrogate pair above FFFF; a
        // value that is not a valid code point throws.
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
        // 40 gives FORTY and 47 gives FORTY SEVEN; 0 to 19 were already handled by the units
        // table.
        return number % 10 == 0 ? tens : tens + " " + WRITTEN_UNITS[number % 10];
    }

    public static bool Is2_1Ratio()
    {
        float longSide = Math.Max(Screen.width, Screen.height);
        float shortSide = Math.Min(Screen.width, Screen.height);
        // 2160 by 1080 gives 2.0 and counts, while 1920 by 1080 gives about 1.78 and does not.
        return longSide / shortSide >= 2f;
    }
}
