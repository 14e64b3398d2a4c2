using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

//! The back-end: a data model through the real DynamoDB client (dynalite), the user's dataset synced between two devices
public class BackEndTest
{
    [Fact]
    public void gamePlayerIsSavedAndLoadedBackThroughDynamoDB()
    {
        ISAWS aws = new App.AWS();
        YRGamePlayer player = new YRGamePlayer { yrid = Guid.NewGuid().ToString(), gameid = 1, awsid = "us-east-1:test", session_count = 3 };
        player.admin_msg = new List<Dictionary<string, string>> { new Dictionary<string, string> { { "reward_type", "yrc" }, { "reward_p1", "50" } } };
        // Starts at -2 so that a callback that never ran fails the check against 0; the asserts
        // read it right after the calls.
        int error = -2;
        aws.dbSaveItem(player, e => error = e, false);
        YRGamePlayer loaded = null;
        aws.dbFindItem<YRGamePlayer>(player.yrid, 1, p => loaded = p);

        Assert.Equal(0, error);
        Assert.Equal("us-east-1:test", loaded.awsid);
        Assert.Equal(3, loaded.session_count);
        Assert.Equal("50", new YRJourneyAdminMsg(loaded.admin_msg[0]).getParam1());
    }

    //! Two devices of one account buy and win meanwhile: the second to sync merges with the game's rules (syncs wait for a change to be a second old).
    [Fact]
    public void theSecondDeviceToSyncMergesLedgersAndResults()
    {
        App device = new App().run("click btnSignin", "wait 1");
        // Kept before a second App is made, so this first device can still act and sync.
        YRJourneyApp other = App.journey;
        // The sign-in must be a second old before the frame below syncs it.
        Thread.Sleep(1000);
        device.run("wait 0.1");

        device = new App().run("click btnSignin", "wait 1");
        int yrc = App.journey.getUserYRCash();
        other.buyShopItem("wetsuit_pride_tshirt_tshirt", r => { });
        other.saveChallengeResult(1, 3, 15000);
        App.journey.buyShopItem("bodyboard_nomad_bodyboard_bat_tail", r => { });
        App.journey.saveChallengeResult(5, 2, 3000);
        // Both devices' changes must be a second old before either syncs.
        Thread.Sleep(1000);
        // This device syncs first, so the frame below makes the second device the one that merges.
        other.tryToSyncChanges();
        device.run("wait 0.1");
        // Both purchases come off the balance read after the second sign-in: yrc - 120 - 300.
        Assert.Equal(yrc - 120 - 300, App.journey.getUserYRCash());
        Assert.Equal(3, App.journey.getUserNbStarsAtLevel(1));
        Assert.Equal(2, App.journey.getUserNbStarsAtLevel(5));
    }
}
