// Offers after a round: the onboarding free gum offer opens the shop's gum machine for free.
using Xunit;

public class OfferTests
{
    [Fact]
    public void AfterFiveGamesTheFreeGumOfferGivesAGumForNothing()
    {
        using (var game = new GameProcess())
        {
            // Five games are already played, so the round played here is the one after which the
            // free gum offer appears.
            game.Save("\"CompletedTutorial_KEY\":1", "\"CLOUD_DATA\":\"{\\\"GAMES_PLAYED_KEY\\\":\\\"5\\\"}\"");
            string output = game.Run("wait 5", "hold", "wait 4", "tap ContinueSceneButtonsListener.OnCancelButtonClicked", "wait 3",
                "tap ResultSceneButtonsListener.OnCloseResultSceneButtonClicked", "wait 2", "screen",
                "tap GumFreeOfferVisual.OnClaimFreeGumButtonClicked", "wait 8", "screen", "quit");
            string[] screens = output.Split("[DirectorScene]");

            // screens[1] is the dump taken after the result scene is closed; screens[2] is taken
            // after claiming and eight seconds of waiting.
            Assert.Contains("GumFreeOffer(Clone)", screens[1]);
            Assert.Contains("gumName: \"Sour Yum\"", screens[2]);
            Assert.DoesNotContain("StartCanvas", screens[2]);
            // No coins are saved, so a balance of 0 after the gum is drawn shows that nothing was
            // charged.
            Assert.Contains("CoinBalance: \"0\"", screens[2]);
        }
    }
}
