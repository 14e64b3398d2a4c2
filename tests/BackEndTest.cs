using System;
using System.Collections.Generic;
using Xunit;

//! Needs dynalite at GameConfig.GetAWSEndPoint() (YR_AWS_ENDPOINT, default http://localhost:4567): .ci/run starts it.
public class BackEndTest
{
    static ISAWS NewAWS()
    {
        ISAWS aws = new ISAWS();
        aws.init("test_pool", GameConfig.GetAWSEndPoint());
        return aws;
    }

    [Fact]
    public void gamePlayerIsSavedAndLoadedBackThroughDynamoDB()
    {
        ISAWS aws = NewAWS();
        YRGamePlayer player = new YRGamePlayer { yrid = Guid.NewGuid().ToString(), gameid = 1, awsid = "us-east-1:test", session_count = 3 };
        player.admin_msg = new List<Dictionary<string, string>> { new Dictionary<string, string> { { "reward_type", "yrc" }, { "reward_param", "50" } } };
        int error = -2;
        aws.dbSaveItem(player, e => error = e, false);
        YRGamePlayer loaded = null;
        aws.dbFindItem<YRGamePlayer>(player.yrid, 1, p => loaded = p);

        Assert.Equal(0, error);
        Assert.Equal("us-east-1:test", loaded.awsid);
        Assert.Equal(3, loaded.session_count);
        Assert.Equal("50", loaded.admin_msg[0]["reward_param"]);
    }

    [Fact]
    public void communityFindsItsUsersAndPlayers()
    {
        ISCommunity community = new ISCommunity(NewAWS(), false);
        string fbId = Guid.NewGuid().ToString(), awsId = "us-east-1:" + Guid.NewGuid();
        string created = null, found = null, foundFromGame = null;
        community.createUser(id => created = id, fbId, DateTime.Now);
        community.getUserYRIdFromFBId(fbId, id => found = id);
        Assert.NotEqual(string.Empty, created);
        Assert.Equal(created, found);

        int error = -2;
        YRGamePlayer player = null;
        community.createPlayerForGame(created, 1, awsId, e => error = e, new DateTime(2017, 5, 1), 4);
        community.updatePlayerSession(created, 1, new DateTime(2017, 6, 1), 5);
        community.loadGamePlayer(created, 1, p => player = p);
        community.getUserYRIdFromGame(awsId, id => foundFromGame = id);
        Assert.Equal(0, error);
        Assert.Equal(awsId, player.awsid);
        Assert.Equal("2017-05-01 00:00:00", player.session_date_first);
        Assert.Equal("2017-06-01 00:00:00", player.session_date_last);
        Assert.Equal(5, player.session_count);
        Assert.Equal(created, foundFromGame);
    }

    [Fact]
    public void datasetSyncTakesRemoteChangesAndMergesConflicts()
    {
        string token = Guid.NewGuid().ToString();
        ISAWS device1 = NewAWS(), device2 = NewAWS();
        foreach (ISAWS aws in new[] { device1, device2 })
        {
            aws.authentificate("graph.facebook.com", token, () => aws.openUserDataset("yr_journey_main"));
        }
        Assert.Equal(device1.getIdentity(), device2.getIdentity());

        device1.updateUserDataSet(new Dictionary<string, string> { { "pm_yrc", "100" }, { "uu_nb_sessions", "1" } });
        device1.synchronizeUserDataset(() => { }, null);
        device2.synchronizeUserDataset(() => { }, null);
        Assert.Equal("100", device2.getUserDataSet()["pm_yrc"]);

        // both change the sessions: the second to sync resolves the conflict, the other one gets the merge
        device2.updateUserDataSet(new Dictionary<string, string> { { "uu_nb_sessions", "7" } });
        device2.synchronizeUserDataset(() => { }, null);
        device1.updateUserDataSet(new Dictionary<string, string> { { "uu_nb_sessions", "3" } });
        List<string> conflicts = new List<string>();
        device1.synchronizeUserDataset(() => { }, (key, remote) => { conflicts.Add(key + "=" + remote); return 3 + int.Parse(remote) + ""; });
        device2.synchronizeUserDataset(() => { }, null);

        Assert.Equal(0, device1.getSyncStatus());
        Assert.Equal(new[] { "uu_nb_sessions=7" }, conflicts);
        Assert.Equal("10", device2.getUserDataSet()["uu_nb_sessions"]);
    }
}
