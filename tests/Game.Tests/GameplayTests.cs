// A round: bubbles blown with the button or the microphone are judged against the gum's ranges.
using Xunit;

public class GameplayTests
{
    [Fact]
    public void PerfectBubblesBuildACombosAndANormalOneLosesIt()
    {
        using (var game = new GameProcess())
        {
            // No saved cloud data goes in the second argument, and the first marks the tutorial as
            // done, so the round starts straight away.
            game.Save("\"CompletedTutorial_KEY\":1", "");
            string output = game.Run("wait 5", "hold", "wait 1.65", "release", "wait 1", "hold", "wait 1.65", "release", "wait 1", "screen",
                "hold", "wait 1.2", "release", "wait 1", "screen", "quit");
            // String.Split leaves the text before the first marker at index 0, so screens[1] holds
            // the text after the first marker up to the second.
            string[] screens = output.Split("[DirectorScene]");

            // After the two 1.65 s holds the score is 5 with a x3 multiplier and 2 coins; the 1.2
            // s hold then adds one point (6) and the log shows comboLost.
            Assert.Contains("scoreText: \"5\"", screens[1]);
            Assert.Contains("amountText: \"<size=120>x</size>3\"", screens[1]);
            Assert.Matches("Coins\\s+CoinIcon\\s+coinsText: \"2\"", screens[1]);
            Assert.Contains("scoreText: \"6\"", screens[2]);
            Assert.Contains("comboLost", screens[2]);
        }
    }

    [Fact]
    public void MicrophoneBlowsTheBubbleInMicrophoneMode()
    {
        using (var game = new GameProcess())
        {
            game.Save("\"CompletedTutorial_KEY\":1,\"IS_MICROPHONE_MODE\":1", "");
            // The bubble timing comes from "mic 1" and "mic 0" 1.85 s apart; the expected result
            // is a Perfect0 bubble and a score of 2.
            string output = game.Run("wait 5", "hold", "release", "wait 1", "mic 1", "wait 1.85", "mic 0", "wait 1", "screen", "quit");

            Assert.Contains("Blowing started", output);
            Assert.Contains("scoreText: \"2\"", output);
            Assert.Contains("Perfect0", output);
        }
    }

    [Fact]
    public void FirstRunTutorialRetriesAMissAndCountsAGoodBubble()
    {
        using (var game = new GameProcess())
        {
            // No Save call here, so the run starts with the tutorial: a 0.1 s hold is judged too
            // small and leaves the score at 0, then a 1.2 s hold raises it to 1.
            string output = game.Run("wait 5", "hold", "wait 0.1", "release", "wait 1", "screen", "hold", "wait 1.2", "release", "wait 1", "screen", "quit");
            string[] screens = output.Split("[DirectorScene]");

            Assert.Contains("Text: \"TOO small\"", screens[1]);
            Assert.Contains("scoreText: \"0\"", screens[1]);
            Assert.Contains("scoreText: \"1\"", screens[2]);
            // No ContinueScene anywhere means the tutorial's miss did not end the round.
            Assert.DoesNotContain("[ContinueScene]", output);
        }
    }
}
