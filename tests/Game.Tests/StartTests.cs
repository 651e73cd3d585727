// The start: player data and settings kept between runs, sound and music, the back key and quitting.
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    [Fact]
    public void SettingsAndPlayerDataLastAfterQuitAndANewStart()
    {
        using (var game = new GameProcess())
        {
            string first = game.Run("wait 5", "tap StartSceneManager.OnSettingsButtonClicked",
                "tap SettingsPopUp.OnButtonToggleMusic", "tap SettingsPopUp.OnButtonToggleSounds", "screen", "quit");
            // \s+ lets the toggle's name and its image line be separated by any whitespace,
            // including line breaks.
            Assert.Matches("MusicToggle\\s+img: sprite ToggleOff", first);
            Assert.Matches("SoundToggle\\s+img: sprite ToggleOff", first);
            // The first run is a new player, so the cross-promotion file is not saved.
            Assert.DoesNotContain("CrossPromo saving file", first);

            string second = game.Run("wait 5", "tap StartSceneManager.OnSettingsButtonClicked", "screen", "quit");

            // A returning player: the cross-promotion scene comes first and fetches its ads.
            Assert.Contains("CrossPromo saving file", second);
            Assert.Matches("MusicToggle\\s+img: sprite ToggleOff", second);
            Assert.Matches("SoundToggle\\s+img: sprite ToggleOff", second);
            // The music still plays on the second start, but muted because of the saved setting.
            Assert.Matches("playing \\w+ \\(muted\\)", second);
            // The saved quest is resumed, not a new onboarding quest started.
            Assert.Contains("descriptionText: \"PLAY", second);
        }
    }

    [Fact]
    public void MusicGoesQuietWhileAnAdPlays()
    {
        using (var game = new GameProcess())
        {
            string output = game.Run("wait 5", "screen", "tap QuestUIDrawer.OnSkipQuestButtonClicked", "wait 1", "screen", "wait 2", "screen", "quit");
            // Regex.Split needs the brackets escaped, because [ and ] are special in a regular
            // expression.
            string[] screens = Regex.Split(output, "\\[DirectorScene\\]");

            // The music plays before the ad, is muted one second after the skip tap while the ad
            // runs, and is heard again two seconds later.
            Assert.DoesNotContain("(muted)", screens[1]);
            Assert.Contains("(muted)", screens[2]);
            Assert.DoesNotContain("(muted)", screens[3]);
        }
    }

    [Fact]
    public void BackKeyOpensTheQuitPopUpAndQuittingEndsTheGame()
    {
        using (var game = new GameProcess())
        {
            // There is no "quit" command: the Quit button ends the game, and the final "screen"
            // must then dump no StartScene.
            string output = game.Run("wait 5", "back", "tap QuitPopUp.OnButtonBack", "back", "tap QuitPopUp.OnButtonQuit", "screen");

            // Each back press logs one BackButtonClick, so two presses give a count of 2; the
            // first pop-up is closed with its back button before the second press.
            Assert.Equal(2, Regex.Matches(output, "BackButtonClick. Scene: StartScene  Object: StartMenu").Count);
            Assert.Contains("ok, QuitPopUp.OnButtonBack", output);
            Assert.Contains("OnButtonQuit", output);
            Assert.DoesNotContain("[StartScene]", output);
        }
    }

    [Fact]
    public void ReturningPlayerWithNoAdsSkipsTheCrossPromotion()
    {
        using (var game = new GameProcess())
        {
            // The third run together with a bought in-app item (the one with id 0) is what this
            // test expects to skip the cross-promotion scene.
            game.Save("\"APP_RUN_TIMES\":3", "\"CLOUD_DATA\":\"{\\\"IAPPS_BOUGHT_KEY\\\":[\\\"0\\\"]}\"");
            string output = game.Run("wait 5", "screen", "quit");

            // Only the text before the first dump is checked; if no marker is found, IndexOf
            // returns -1 and Substring throws, which fails the test.
            Assert.DoesNotContain("CrossPromo", output.Substring(0, output.IndexOf("[DirectorScene]")));
            Assert.Contains("[StartScene]", output);
        }
    }

    [Fact]
    public void UnreadableSavedDataStartsANewPlayer()
    {
        using (var game = new GameProcess())
        {
            // The CLOUD_DATA value is not valid JSON, so loading logs an error and the game starts
            // with 0 coins and the default gum.
            game.Save("", "\"CLOUD_DATA\":\"{not json\"");
            string output = game.Run("wait 5", "screen", "quit");

            Assert.Contains("Cannot deserialize data", output);
            Assert.Contains("coinsText: \"0\"", output);
            Assert.Contains("gumImage: sprite DoubleFruit", output);
        }
    }

    [Fact]
    public void DailyGiftCoinsAreKeptAfterANewStart()
    {
        using (var game = new GameProcess())
        {
            // The last gift was collected long ago, so the gift pop-up is offered on the first
            // start.
            game.Save("", "\"CLOUD_DATA\":\"{\\\"LAST_TIME_FREE_GIFT_COLLECTED_KEY\\\":\\\"2020-01-01T00:00:00.0000000Z\\\"}\"");
            string first = game.Run("wait 5", "tap GiftPopUp.OnButtonClaimClicked", "wait 3", "screen", "quit");
            Assert.Contains("coinsText: \"20 <color=white>COINS</color>\"", first);
            Assert.Matches("CoinsBar\\s+coinsText: \"20\"", first);

            // The second start keeps the 20 coins and shows no gift pop-up, because the gift was
            // collected in the first run.
            string second = game.Run("wait 5", "screen", "quit");
            Assert.Matches("CoinsBar\\s+coinsText: \"20\"", second);
            Assert.DoesNotContain("GiftPopUp", second);
        }
    }

    [Fact]
    public void DailyGiftWaitsAFullDayInATimeZoneAheadOfUtc()
    {
        using (var game = new GameProcess { TimeZone = "Pacific/Kiritimati" })
        {
            // The collection time is 12 hours before now in UTC, written in round-trip ("o") form.
            string collected = System.DateTime.UtcNow.AddHours(-12).ToString("o");
            game.Save("", "\"CLOUD_DATA\":\"{\\\"LAST_TIME_FREE_GIFT_COLLECTED_KEY\\\":\\\"" + collected + "\\\"}\"");
            string output = game.Run("wait 5", "screen", "quit");

            Assert.Contains("[StartScene]", output);
            // Read correctly, the gap is 12 hours. Against a local clock 14 hours ahead with no
            // conversion it would be 26 hours, past a full day, and this zone is there to catch
            // that case.
            Assert.DoesNotContain("GiftPopUp", output);
        }
    }
}
