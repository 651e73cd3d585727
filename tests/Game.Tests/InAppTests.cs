// In-app purchases through the game's InAppManager_UnityIAP and the stand-in store. The store takes no payment, so
// a purchase is declined; only this test's own call makes the store report one as paid.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class InAppTests
{
    [Fact]
    public void VipIsDeclinedUnpaidAndGrantedOnlyWhenTheStoreReportsItPaid()
    {
        // A unique temporary folder (the Guid in "N" form has no hyphens) keeps this test's saved
        // data apart from other runs, and the finally block deletes it.
        string home = Path.Combine(Path.GetTempPath(), "bubblegumhero-test-" + Guid.NewGuid().ToString("N"));
        var log = new StringWriter();
        TextWriter standardOutput = Console.Out;
        // The game runs in this process through GameHost, so its console output is captured into
        // log and restored in finally even when an assertion fails.
        Console.SetOut(log);
        try
        {
            Player.Reset();
            Application.persistentDataPath = home;
            var game = new GameHost(log);
            game.Start();
            game.Execute("wait 5");
            game.Execute("tap StartSceneManager.OnVipButtonClicked");
            game.Execute("tap VipPopUp.OnButtonBuyVIP");
            game.Execute("screen");
            // log.ToString() returns all output so far, so later assertions also see earlier text;
            // the coin values 0 and 2000 differ, so the coin checks still tell the two states
            // apart.
            Assert.Contains("PurchaseFailureReason: PaymentDeclined", log.ToString());
            Assert.Contains("infoText: \"Something went wrong. Sorry.\"", log.ToString());
            Assert.Matches("CoinsBar\\s+coinsText: \"0\"", log.ToString());

            StandInStore.CompletePurchaseForTest("com.telrenex.bubblegumhero.vip");
            game.Execute("wait 1");
            game.Execute("screen");
            Assert.Contains("You have bought", log.ToString());
            Assert.Matches("CoinsBar\\s+coinsText: \"2000\"", log.ToString());
        }
        finally
        {
            Console.SetOut(standardOutput);
            Player.Reset();
            if (Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }
        }
    }
}
