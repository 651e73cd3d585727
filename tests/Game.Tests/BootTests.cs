// Boot: the DirectorScene loads the start, game and shop scenes behind the loading screen and the start screen shows.
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstStartShowsTheStartScreen()
    {
        // The process gets a fresh home folder with no saved prefs, so this is a first start, and
        // highscore and coins both read 0.
        using (var game = new GameProcess())
        {
            string output = game.Run("wait 5", "screen", "quit");

            Assert.Contains("[StartScene]", output);
            Assert.Contains("[GameScene]", output);
            Assert.Contains("[ShopScene]", output);
            Assert.Contains("highscore: \"0\"", output);
            Assert.Contains("gumImage: sprite DoubleFruit", output);
            Assert.Contains("coinsText: \"0\"", output);
            Assert.Contains("descriptionText: \"PLAY", output);
        }
    }

    [Fact]
    public void LoadingScreenWaitsForTheThreeScenesThenHides()
    {
        using (var game = new GameProcess())
        {
            // After 0.05 s the loading screen is still up with its bar partway filled, and the
            // start scene has not yet appeared.
            string loading = game.Run("wait 0.05", "screen", "quit");
            Assert.Contains("loadingScreen", loading);
            Assert.Matches("progressBar: fill 0\\.[0-9]+", loading);
            Assert.DoesNotContain("[StartScene]", loading);

            // Each Run starts a new process in the same home folder, so this is a second start,
            // not a continuation.
            string loaded = game.Run("wait 2", "screen", "quit");
            Assert.DoesNotContain("loadingScreen", loaded);
            Assert.Contains("[StartScene]", loaded);
        }
    }

    [Fact]
    public void AnAsyncLoadActivatesWhenTheLastAsyncOperationIsActivated()
    {
        // This test drives the stub player inside the test process, with a registered scene whose
        // builder makes one object.
        Player.RegisterScene("ActivatedLaterScene", () => new GameObject("ActivatedLaterObject"));
        var loader = new GameObject("Loader").AddComponent<SceneLoader>();
        try
        {
            loader.LoadSceneAdditiveAsync("ActivatedLaterScene");
            Player.Run(0.5f);
            Assert.DoesNotContain(Player.LoadedScenes, scene => scene.name == "ActivatedLaterScene");

            loader.ActivateLastAsyncOperation();
            Player.Run(0.5f);
            Assert.Contains(Player.LoadedScenes, scene => scene.name == "ActivatedLaterScene");
            Assert.False(loader.IsAsyncOperationPending());
        }
        finally
        {
            // The player's object lists are static and shared by in-process tests, so the loader
            // is destroyed even if an assertion fails.
            Object.DestroyImmediate(loader.gameObject);
        }
    }
}
