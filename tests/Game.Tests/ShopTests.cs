// The shop: characters bought with coins, the gum machine, and the second world's lock.
using Xunit;

public class ShopTests
{
    private const string TutorialDone = "\"CompletedTutorial_KEY\":1";

    /// <summary>
    /// Builds the CLOUD_DATA entry with the coins as a string inside an escaped JSON object; for
    /// example, Coins(1000) gives "CLOUD_DATA":"{\"COINS_KEY\":\"1000\"}".
    /// </summary>
    private static string Coins(int coins)
    {
        return "\"CLOUD_DATA\":\"{\\\"COINS_KEY\\\":\\\"" + coins + "\\\"}\"";
    }

    [Fact]
    public void BuyingACharacterSpendsItsPriceAndPlaysWithIt()
    {
        using (var game = new GameProcess())
        {
            game.Save(TutorialDone, Coins(1000));
            string output = game.Run("wait 5", "tap StartSceneManager.OnShopButtonClicked 1", "wait 1",
                "tap ShopCharacterPack.OnButtonBuyCharacter 1", "wait 3", "screen", "quit");

            // Starting from 1000 coins, a balance of 400 means the character cost 600, and the
            // character played is now CharacterGranny.
            Assert.Contains("CoinBalance: \"400\"", output);
            Assert.Matches("Character\\s+CharacterGranny\\(Clone\\)", output);
        }
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        using (var game = new GameProcess())
        {
            game.Save(TutorialDone, Coins(500));
            string output = game.Run("wait 5", "tap StartSceneManager.OnShopButtonClicked 1", "wait 1",
                "tap ShopCharacterPack.OnButtonBuyCharacter 1", "wait 3", "screen", "quit");

            // 500 coins is less than that 600, so the balance stays at 500 and the default
            // CharacterGuy remains.
            Assert.Contains("CoinBalance: \"500\"", output);
            Assert.Matches("Character\\s+CharacterGuy\\(Clone\\)", output);
        }
    }

    [Fact]
    public void GumMachineDrawsANewGumForItsPrice()
    {
        using (var game = new GameProcess())
        {
            game.Save(TutorialDone, Coins(300));
            string output = game.Run("wait 5", "tap StartSceneManager.OnShopButtonClicked 0", "wait 1",
                "tap ShopGumPack.OnButtonMachine", "tap ShopGumRandomizerPopUp.OnButtonRandomizeNormal", "wait 7", "screen", "quit");

            // 300 coins drop to 100, so a normal machine draw costs 200; the drawn gum's id is one
            // of 1 to 5 and is added after the starting gum "0".
            Assert.Contains("CoinBalance: \"100\"", output);
            Assert.Matches("gumName: \"[A-Z]", output);
            Assert.Matches("GUMS_BOUGHT_KEY\":\\[\"0\",\"[1-5]\"\\]", output);
        }
    }

    [Fact]
    public void SecondWorldOpensByLevelOrByOwningAllOfTheFirst()
    {
        using (var game = new GameProcess())
        {
            // With no saved data, the second world shows its level requirement and a COMPLETE
            // condition.
            string locked = game.Run("wait 5", "tap StartSceneManager.OnShopButtonClicked 0", "wait 1", "screen", "quit");
            Assert.Contains("RequiredLevel: \"5\"", locked);
            Assert.Contains("COMPLETE", locked);

            // The same GameProcess is saved again with characters 0 to 2 and gums 0 to 5 owned, so
            // the next run starts from that data.
            game.Save(TutorialDone, "\"CLOUD_DATA\":\"{\\\"CHARACTERS_BOUGHT_KEY\\\":[\\\"0\\\",\\\"1\\\",\\\"2\\\"],\\\"GUMS_BOUGHT_KEY\\\":[\\\"0\\\",\\\"1\\\",\\\"2\\\",\\\"3\\\",\\\"4\\\",\\\"5\\\"]}\"");
            string unlocked = game.Run("wait 5", "tap StartSceneManager.OnShopButtonClicked 0", "wait 1", "screen", "quit");
            // With everything in the first world owned, no level requirement is shown, even though
            // the player is not level 5.
            Assert.DoesNotContain("RequiredLevel", unlocked);
        }
    }
}
