/*
 * DynamoDB mapping for the yr_user table, keyed by yrid, with fbid and email as secondary index
 * keys.
 */
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.Model;

[DynamoDBTable("yr_user")]
public class YRUser
{
    [DynamoDBHashKey]
    public string yrid { get; set; }

	[DynamoDBGlobalSecondaryIndexHashKey]
	public string fbid { get; set; }
	
	[DynamoDBGlobalSecondaryIndexHashKey]
	public string email { get; set; }

    [DynamoDBProperty]
    public string date_creation;

    public YRUser() {}
}
