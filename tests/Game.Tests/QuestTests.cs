// Quests: the onboarding quest counts finished games, pays its reward when complete and the next quest follows.
using Xunit;

public class QuestTests
{
    [Fact]
    public void ThreeGamesCompleteTheFirstQuestAndPayItsReward()
    {
        using (var game = new GameProcess())
        {
            game.Save("\"CompletedTutorial_KEY\":1", "");
            // Each round holds until it ends, declines the continue, closes the result and waits,
            // so one finished game is counted per pass.
            string[] round = { "hold", "wait 4", "tap ContinueSceneButtonsListener.OnCancelButtonClicked", "wait 3",
                "tap ResultSceneButtonsListener.OnCloseResultSceneButtonClicked", "wait 5" };
            var commands = new System.Collections.Generic.List<string> { "wait 5" };
            for (int i = 0; i < 3; i++)
            {
                commands.AddRange(round);
                commands.Add("screen");
            }
            // Each pass ends with "screen", so screens[1] to screens[3] follow the first, second
            // and third games.
            string[] screens = game.Run(commands.ToArray()).Split("[DirectorScene]");

            Assert.Contains("progressText: \"1<size=40>/</size>3\"", screens[1]);
            Assert.Contains("progressText: \"2<size=40>/</size>3\"", screens[2]);
            // After the third game the quest shows 3/3 and pays 50 coins, and the next quest's
            // description appears.
            Assert.Matches("CoinsBar\\s+coinsText: \"50\"", screens[3]);
            Assert.Contains("BALLOONS IN A SINGLE GAME", screens[3]);
        }
    }

    [Fact]
    public void ACooldownIsSkippedByWatchingAVideo()
    {
        using (var game = new GameProcess())
        {
            // The cloud data has no current quest, no quests left before the cooldown and a
            // regeneration time well ahead of now, so the quest panel opens on a cooldown.
            game.Save("\"CompletedTutorial_KEY\":1,\"OnboardingQuestID_KEY\":2",
                "\"CLOUD_DATA\":\"{\\\"QuestID_KEY\\\":\\\"-1\\\",\\\"QuestsBeforeCooldownCount_KEY\\\":\\\"0\\\",\\\"QuestsRegenerationTime_KEY\\\":\\\"2030-01-01T00:00:00.0000000Z\\\"}\"");
            string[] screens = game.Run("wait 5", "screen", "tap QuestUIDrawer.OnSkipCooldownButtonClicked", "wait 3", "screen", "quit").Split("[DirectorScene]");

            Assert.Contains("cooldownTimerText: \"Time Left:", screens[1]);
            Assert.DoesNotContain("descriptionText", screens[1]);
            // screens[1] runs up to the next marker, so it also holds the log of the skip tap that
            // follows the first dump, which is where the watched video appears.
            Assert.Contains("Ad network: rewarded video watched", screens[1]);
            Assert.DoesNotContain("Time Left", screens[2]);
            // After the video the timer is gone and a current quest is shown.
            Assert.Contains("currentQuestInfo", screens[2]);
        }
    }
}
