/*
 * DynamoDB object model of the yr_bank_transaction table. yrid is the hash key and date is the
 * range key, so one user's transactions sort by their date strings.
 */
using Amazon.DynamoDBv2.DataModel;

[DynamoDBTable("yr_bank_transaction")]
public class YRBankTransaction
{
    [DynamoDBHashKey]
    public string yrid { get; set; }

    [DynamoDBRangeKey]
    public string date { get; set; }

    [DynamoDBProperty]
    public int reward;

    [DynamoDBProperty]
    public float total_paid;

    [DynamoDBProperty]
    public string currency;

    [DynamoDBProperty]
    public string more_param1;

    [DynamoDBProperty]
    public string more_param2;

    /// <summary>
    /// DynamoDBContext needs a parameterless constructor to build items when it loads them.
    /// </summary>
    public YRBankTransaction() {}
}
