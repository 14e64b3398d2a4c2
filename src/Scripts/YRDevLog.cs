/*
 * Declares data classes that the AWS SDK's DynamoDB object persistence model maps onto four
 * tables: user errors, cached settings per device and game, user logs, and play-by-play records.
 * In each class the hash key, plus the range key where there is one, forms the item's primary key.
 * The other annotated fields become item attributes.
 */
using UnityEngine;

[Amazon.DynamoDBv2.DataModel.DynamoDBTable("yr_user_errors")]
public class YRUserError
{
    /// <summary>
    /// This is the only key of yr_user_errors, so saving a second error with the same yrid replaces
    /// the first item.
    /// </summary>
    [Amazon.DynamoDBv2.DataModel.DynamoDBHashKey]
    public string yrid { get; set; }

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string date;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string table;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string key_name;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string key_value;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string type;
};

[Amazon.DynamoDBv2.DataModel.DynamoDBTable("yr_game_cache")]
public class YRGameCache
{
    [Amazon.DynamoDBv2.DataModel.DynamoDBHashKey]
    public string deviceid { get; set; }

    /// <summary>
    /// deviceid and gameid together identify one cached item, so each device keeps one item per
    /// game.
    /// </summary>
    [Amazon.DynamoDBv2.DataModel.DynamoDBRangeKey]
    public int gameid { get; set; }

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string awsid;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string authtype;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int video_replay;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int music;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int sound_effects;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int replay_kit;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int no_ui;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string ranking_filter_country;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int ranking_filter_friends;

    /// <summary>
    /// Starts at -1 on a new instance, while the other int fields start at 0.
    /// </summary>
    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int ranking_filter_level = -1;
};

[Amazon.DynamoDBv2.DataModel.DynamoDBTable("yr_user_log")]
public class YRUserLog
{
    [Amazon.DynamoDBv2.DataModel.DynamoDBHashKey]
    public string deviceid { get; set; }

    /// <summary>
    /// The range key is a string, so a device's log items sort by the text of logts, not by number.
    /// </summary>
    [Amazon.DynamoDBv2.DataModel.DynamoDBRangeKey]
    public string logts { get; set; }

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string yrid;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public int gameid { get; set; }

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string awsid;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string authtype;

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string logdump;
};

[Amazon.DynamoDBv2.DataModel.DynamoDBTable("yr_playbyplay")]
public class YRPlayByPlay
{
    /// <summary>
    /// id and gameid together key one play-by-play item, and pbp holds its content as a single
    /// string.
    /// </summary>
    [Amazon.DynamoDBv2.DataModel.DynamoDBHashKey]
    public string id { get; set; }

    [Amazon.DynamoDBv2.DataModel.DynamoDBRangeKey]
    public int gameid { get; set; }

    [Amazon.DynamoDBv2.DataModel.DynamoDBProperty]
    public string pbp;
};
