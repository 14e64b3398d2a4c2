/*
 * DynamoDB mapping for a player's per-game record in yr_game_player. It is keyed by yrid and
 * gameid, with awsid as a secondary index key, and holds session dates, a session count and two
 * lists of admin message maps.
 */
using System.Collections.Generic;

using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.Model;

[DynamoDBTable("yr_game_player")]
public class YRGamePlayer
{
    [DynamoDBHashKey]
    public string yrid { get; set; }

    [DynamoDBRangeKey]
    public int gameid { get; set; }

	[DynamoDBGlobalSecondaryIndexHashKey]
	public string awsid { get; set; }

    [DynamoDBProperty]
    public string session_date_first;

    [DynamoDBProperty]
    public string session_date_last;

    [DynamoDBProperty]
    public int session_count;
    #region admin message
    [DynamoDBProperty]
    public List<Dictionary<string, string>> admin_msg;

    [DynamoDBProperty]
    public List<Dictionary<string, string>> admin_msg_old;
    #endregion

    public YRGamePlayer() {}
}
