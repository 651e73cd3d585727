// The end of a round: a break offers one continue (by video), the next break shows the result, and closing it goes
// through the offer scene back to the start screen with the score and coins kept.
using Xunit;

public class RoundEndTests
{
    [Fact]
    public void BreakContinueBreakResultThenBackToTheStartScreen()
    {
        using (var game = new GameProcess())
        {
            game.Save("\"CompletedTutorial_KEY\":1", "");
            // The 4 s hold breaks the bubble and offers the continue, paid with a video. The 7 s
            // hold breaks it again, and with the continue used, the result shows.
            string output = game.Run("wait 5", "hold", "wait 1.6", "release", "wait 1", "hold", "wait 4", "screen",
                "tap ContinueSceneButtonsListener.OnContinueButtonClicked", "wait 3", "hold", "wait 7", "screen",
                "tap ResultSceneButtonsListener.OnCloseResultSceneButtonClicked", "wait 2", "screen", "quit");
            string[] screens = output.Split("[DirectorScene]");

            Assert.Contains("[ContinueScene]", screens[1]);
            Assert.Contains("Ad network: rewarded video watched", screens[1]);
            Assert.Contains("[ResultScene]", screens[2]);
            Assert.Contains("scoreText: \"<size=380>2</size>\"", screens[2]);
            // Closing the result goes through the offer scene to the start screen. The score has
            // become the highscore.
            Assert.DoesNotContain("[ResultScene]", screens[3]);
            Assert.Contains("highscore: \"2\"", screens[3]);
            Assert.Matches("CoinsBar\\s+coinsText: \"1\"", screens[3]);
        }
    }
}
