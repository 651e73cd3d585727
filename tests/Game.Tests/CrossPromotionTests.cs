// The studio's servers (served here by the start program's local server): the cross-promotion ad is downloaded
// on one run and shown on the next, and the queued analytics events are uploaded.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ALROREN.MicroAnalytics;
using UnityEngine;
using Xunit;

public class CrossPromotionTests
{
    [Fact]
    public void ReturningPlayerDownloadsTheAdThenSeesItAndItsTapOpensTheStorePage()
    {
        using (var game = new GameProcess())
        {
            // APP_RUN_TIMES 1 makes this a returning player: this first run downloads the two ad
            // images, and the next run in the same home folder shows one.
            game.Save("\"APP_RUN_TIMES\":1", "");
            string download = game.Run("wait 5", "quit");
            Assert.Contains("CrossPromo saving file : FullScreenBalloonTower.jpg", download);
            Assert.Contains("CrossPromo saving file : FullScreenGumRacer.jpg", download);

            string output = game.Run("wait 1", "screen", "tap FullScreenCrossPromotionManager.StartGameOrStore", "wait 5", "screen", "quit");
            // Each screen dump contains a [DirectorScene] section, so screens[1] is the dump
            // before the tap and screens[2] the one 5 s after it.
            string[] screens = output.Split("[DirectorScene]");

            Assert.Matches("FullScreenAd\\s+adsImage: sprite", screens[1]);
            Assert.Contains("OpenURL: market://details?id=com.telrenex.", output);
            // Once the tap has opened the store page, the cross-promotion scene is gone and the
            // start scene shows.
            Assert.DoesNotContain("[CrossPromotionScene]", screens[2]);
            Assert.Contains("[StartScene]", screens[2]);
        }
    }

    [Fact]
    public void QueuedAnalyticsEventsOverTheThresholdAreUploaded()
    {
        using (var game = new GameProcess())
        {
            // 21 events queued by an earlier run: more than MA_SendEventsThreshold (20).
            game.Save("", "\"MICRO_ANALYTICS_EVENTS_PREFS_KEY\":\"" + string.Join(";", Enumerable.Range(1, 21).Select(i => "event" + i + "={}")) + "\"");
            string output = game.Run("wait 1", "quit");

            Assert.Contains("MicroAnalytics. OnEventsSuccessfulyUploaded. Count: 21", output);
        }
    }

    [Fact]
    public void AQueueOverItsLimitIsDroppedAndTheDropReported()
    {
        using (var game = new GameProcess())
        {
            // 1001 events queued: more than MA_MaxEventsInQueueBeforeDrop (1000).
            game.Save("", "\"MICRO_ANALYTICS_EVENTS_PREFS_KEY\":\"" + string.Join(";", Enumerable.Range(1, 1001).Select(i => "event" + i + "={}")) + "\"");
            game.Run("wait 1", "quit");
            // The saved prefs are read straight from the file the run left in its home folder, at
            // the same path that Save writes.
            string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(game.Home, ".bubblegumhero", "PlayerPrefs.json"));

            Assert.Contains("MicroAnalyticsEventsDropped", saved);
            // event1 no longer appears in the saved prefs, so the over-limit queue was not kept as
            // it was.
            Assert.DoesNotContain("event1=", saved);
        }
    }

    [Fact]
    public void AnEventValueWithASemicolonKeepsTheQueueReadable()
    {
        // This runs in-process on the stub player, so PlayerPrefs are the test process's own, and
        // the queue key is cleared before and after.
        var analytics = new GameObject("MicroAnalytics").AddComponent<MicroAnalytics>();
        try
        {
            PlayerPrefs.DeleteKey("MICRO_ANALYTICS_EVENTS_PREFS_KEY");
            analytics.LogEvent(new Dictionary<string, object> { { "gameName", "Gum; Racer" } });
            analytics.LogEvent(new Dictionary<string, object> { { "gameName", "Balloon Tower" } });
            analytics.LogEvent(new Dictionary<string, object> { { "gameName", "Balloon Tower" } });

            string queued = PlayerPrefs.GetString("MICRO_ANALYTICS_EVENTS_PREFS_KEY");
            Assert.Single(Regex.Matches(queued, "Gum.u003B Racer"));
            Assert.Equal(2, Regex.Matches(queued, "Balloon Tower").Count);
        }
        finally
        {
            PlayerPrefs.DeleteKey("MICRO_ANALYTICS_EVENTS_PREFS_KEY");
            Object.DestroyImmediate(analytics.gameObject);
        }
    }
}
