// Google Play: a returning player is signed in again and sees the leaderboards; the player data goes to the cloud
// save and is loaded and merged on the next start.
using System.IO;
using JalvoVio.Internal.RC;
using UnityEngine;
using Xunit;

public class RankingCloudTests
{
    [Fact]
    public void ReturningPlayerIsSignedInAndSeesTheLeaderboards()
    {
        using (var game = new GameProcess())
        {
            game.Save("\"__SocialLogged\":1", "");
            string output = game.Run("wait 5", "tap StartSceneManager.OnLeaderboardsButtonClicked", "wait 1", "quit");

            Assert.Contains("Invoked UpdateRankings", output);
            Assert.Contains("GooglePlayManager: ShowLeaderBoardsUI", output);
        }
    }

    [Fact]
    public void PlayerDataIsUploadedThenLoadedAndMergedOnTheNextStart()
    {
        using (var game = new GameProcess())
        {
            // The first run has no saved data and waits 31 s before quitting; by then the log must
            // show the upload.
            string first = game.Run("wait 31", "quit");
            Assert.Contains("cloud data uploaded to cloud", first);

            // Meanwhile another device saved more coins and another character.
            string snapshot = Path.Combine(game.Home, ".bubblegumhero", "GameState.snapshot");
            // The snapshot is edited as if another device had saved it; if the exact text to
            // replace is missing, the file stays the same and the merge assertions below fail.
            File.WriteAllText(snapshot, File.ReadAllText(snapshot).Replace("\"CHARACTERS_BOUGHT_KEY\":[\"0\"]", "\"CHARACTERS_BOUGHT_KEY\":[\"2\"],\"COINS_KEY\":\"50\""));

            string second = game.Run("wait 5", "screen", "quit");
            Assert.Contains("Cloud loaded", second);
            // The merge keeps this device's character "0" and adds "2", and the coin count of 50
            // comes from the edited snapshot.
            Assert.Contains("\"CHARACTERS_BOUGHT_KEY\":[\"0\",\"2\"]", second);
            Assert.Matches("CoinsBar\\s+coinsText: \"50\"", second);
        }
    }

    /// <summary>
    /// Stands in for the ranking queue's platform calls: all of them do nothing, except that
    /// QConnect counts each login and marks the queue connected, and IsApiConnected reports the
    /// connected field.
    /// </summary>
    private class RankingQueueProbe : RankingCommandQueue
    {
        public bool connected = true;
        public int logins;

        public void QueueScoresAndRankings()
        {
            // Two score reports and an update of the rankings are queued, so commands are waiting
            // when the connection drops.
            QueueMethod(CommandType.ReportScore, "board", "1");
            QueueMethod(CommandType.ReportScore, "board", "2");
            QueueMethod(CommandType.UpdateRankings);
        }

        public void QueueLogin()
        {
            QueueMethod(CommandType.Login);
        }

        protected override void QConnect() { logins++; connected = true; }
        protected override void QSubmitScore(string leaderboardId, long scores) { }
        protected override void QShowLeaderboard(string leaderboardId) { }
        protected override void QShowLeaderboardsUI() { }
        protected override void QUpdateRankings() { }
        protected override void QUpdateRanking(string leaderboardId) { }
        protected override void QShowAchievements() { }
        protected override void QAchievementIncrement(string achievementId, int numSteps) { }
        protected override void QAchievementUnlock(string achievementId) { }
        protected override void QAchievementReveal(string achievementId) { }
        protected override void QLoadAchievements() { }
        protected override bool IsApiConnected() { return connected; }
    }

    [Fact]
    public void ALoginAfterTheConnectionDroppedGetsThroughTheQuota()
    {
        var queue = new GameObject("RankingQueue").AddComponent<RankingQueueProbe>();
        try
        {
            // The score and ranking commands get half a second to run, and only then does the
            // connection drop and the login get queued.
            queue.QueueScoresAndRankings();
            Player.Run(0.5f);
            queue.connected = false;
            queue.QueueLogin();
            Player.Run(3f);

            // Exactly one QConnect call: the login ran once, neither held back nor repeated.
            Assert.Equal(1, queue.logins);
        }
        finally
        {
            // Runs in finally so the GameObject is removed even when the assertion fails; Object
            // here is UnityEngine.Object.
            Object.DestroyImmediate(queue.gameObject);
        }
    }
}
