// Local notifications: going to the background schedules the free gift's and, during a quest cooldown, the new
// quests' notifications; coming back cancels them.
using Xunit;

public class NotificationTests
{
    [Fact]
    public void PauseSchedulesTheNotificationsAndResumeCancelsThem()
    {
        using (var game = new GameProcess())
        {
            // The cooldown ends in 2030, so it is still running when the game goes to the
            // background, and the new quests' notification gets scheduled.
            game.Save("\"CompletedTutorial_KEY\":1,\"OnboardingQuestID_KEY\":2",
                "\"CLOUD_DATA\":\"{\\\"QuestID_KEY\\\":\\\"-1\\\",\\\"QuestsBeforeCooldownCount_KEY\\\":\\\"0\\\",\\\"QuestsRegenerationTime_KEY\\\":\\\"2030-01-01T00:00:00.0000000Z\\\"}\"");
            string output = game.Run("wait 5", "pause", "resume", "quit");
            // These are the replies to "wait 5" and "pause"; the text between them is what pausing
            // printed. Both must be found, in this order, or Substring throws.
            int pause = output.IndexOf("ok, time 5.0 s"), resume = output.IndexOf("ok, paused");
            string scheduled = output.Substring(pause, resume - pause);
            string resumed = output.Substring(resume);

            Assert.Contains("Your free gift is waiting!", scheduled);
            Assert.Contains("New quests are ready!", scheduled);
            // The cancel has to come after the pause reply and before the resume reply, so
            // resuming is what cancels.
            Assert.StartsWith("ok, paused\nAndroidNotificationManager: CancelAllLocalNotifications\nok, resumed", resumed);
        }
    }
}
