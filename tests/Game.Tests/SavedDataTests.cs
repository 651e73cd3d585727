// Rules the saved data rests on: dates kept in PlayerPrefs read back under another locale, and values kept with the
// anti-hack encryption read back whatever they hold.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void ADateSavedUnderOneLocaleReadsTheSameUnderAnother()
    {
        // The current culture is restored in finally, because changing it affects every later test
        // on this thread.
        CultureInfo culture = CultureInfo.CurrentCulture;
        var shown = new DateTime(2026, 11, 25, 10, 30, 0);
        try
        {
            // Day and month come in a different order in these two cultures, and the day chosen is
            // above 12, so a date saved as culture-specific text could not be read back as the
            // same date under en-US.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            DeviceData.LastTimeOfferShowed = shown;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            Assert.Equal(shown, DeviceData.LastTimeOfferShowed);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AntiHackValuesLoadWhetherEmptyUnsetOrUnreadable()
    {
        // The bridge and its 32-byte AESKey are set up before any AntiHackString is saved or
        // loaded, and it is destroyed in finally.
        var bridge = new GameObject("CloudBridge").AddComponent<PlayerDataCloudBridge>();
        bridge.AESKey = new byte[32];
        try
        {
            // An empty string is saved and must load back as an empty string, not as null.
            new AntiHackString("ANTI_HACK_EMPTY") { p_value = "" }.SaveToPrefs();
            var empty = new AntiHackString("ANTI_HACK_EMPTY");
            empty.LoadFromPrefs();
            Assert.Equal("", empty.p_value);

            // An AntiHackString with no value set is saved; nothing is asserted, so the test only
            // needs this call not to throw.
            new AntiHackString("ANTI_HACK_UNSET").SaveToPrefs();

            // Plain text is written under the key, so the load has to handle a value it cannot
            // read; the expected result is a null p_value rather than an exception.
            PlayerPrefs.SetString("ANTI_HACK_UNREADABLE", "written with another key");
            var unreadable = new AntiHackString("ANTI_HACK_UNREADABLE");
            unreadable.LoadFromPrefs();
            Assert.Null(unreadable.p_value);
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(bridge.gameObject);
        }
    }
}
