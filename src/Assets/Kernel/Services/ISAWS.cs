using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.DocumentModel;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using UnityEngine;

/**
 *	AWS for the application: the user's identity (Cognito), his dataset synchronised with the server (Cognito Sync)
 *	and the community's DynamoDB tables, created from their schema on first use.
 */
public class ISAWS
{
	//! the DynamoDB tables' schema, in Resources
	public const string TABLES_PATH = "Data/dynamodb_tables";
	//! the identity is kept on the device between starts under the pool id and this key, as the Cognito SDK does, until signOut
	public const string IDENTITY_KEY = ".identityId";

	protected string __poolId;
	protected AmazonDynamoDBClient __dbClient;
	protected IDynamoDBContext __dbContext;

	protected string __identity = string.Empty;
	protected bool __newIdentity = false;
	protected int __syncStatus = 0;

	protected string __datasetName;
	protected Dictionary<string, string> __dataset = new Dictionary<string, string>();
	protected HashSet<string> __datasetChanges = new HashSet<string>();
	protected long __datasetSyncCount = 0;

	// ------------------------------------------------------- //
	// INIT, IDENTITY
	// ------------------------------------------------------- //

	public void init(string _poolId, string _endPoint)
	{
		__poolId = _poolId;
		__identity = PlayerPrefs.GetString(__poolId + IDENTITY_KEY);
		__dbClient = new AmazonDynamoDBClient(new BasicAWSCredentials("local", "local"), new AmazonDynamoDBConfig { ServiceURL = _endPoint, AuthenticationRegion = "us-east-1" });
	}

	//! _provider null: unauthenticated identity. A login known on another identity changes the identity: the sync stops until resetChangedIdentity
	public void authentificate(string _provider, string _token, Action _callback)
	{
		string l_identity = CognitoServer.GetIdentity(__poolId, _provider, _token, __identity);

		__newIdentity = __identity != string.Empty && l_identity != __identity;
		__identity = l_identity;
		PlayerPrefs.SetString(__poolId + IDENTITY_KEY, __identity);

		_callback();
	}

	public bool isAuthDone()
	{
		return __identity != string.Empty;
	}

	public bool isIdentityKnown()
	{
		return __identity != string.Empty;
	}

	public string getIdentity()
	{
		return __identity;
	}

	//! forgets the identity and the local dataset
	public void signOut()
	{
		__identity = string.Empty;
		PlayerPrefs.SetString(__poolId + IDENTITY_KEY, __identity);
		__newIdentity = false;
		__dataset.Clear();
		__datasetChanges.Clear();
		__datasetSyncCount = 0;
	}

	public bool isStoppedBecauseNewIdentity()
	{
		return __newIdentity;
	}

	//! the local dataset becomes the new identity's changes: the next sync merges it with the remote one
	public void resetChangedIdentity()
	{
		__newIdentity = false;
		__datasetSyncCount = 0;
		__datasetChanges.UnionWith(__dataset.Keys);
	}

	// ------------------------------------------------------- //
	// USER DATASET
	// ------------------------------------------------------- //

	public void openUserDataset(string _name)
	{
		__datasetName = _name;
	}

	public void updateUserDataSet(Dictionary<string, string> _data)
	{
		foreach (KeyValuePair<string, string> l_kvp in _data)
		{
			string l_value;

			if (!__dataset.TryGetValue(l_kvp.Key, out l_value) || l_value != l_kvp.Value)
			{
				__dataset[l_kvp.Key] = l_kvp.Value;
				__datasetChanges.Add(l_kvp.Key);
			}
		}
	}

	public Dictionary<string, string> getUserDataSet()
	{
		return new Dictionary<string, string>(__dataset);
	}

	public bool isUserDataSetEmpty()
	{
		return __dataset.Count == 0;
	}

	//! gets the remote changes, then sends the local ones. A key changed on both sides is a conflict:
	//! _conflict(key, remote value) gives the value kept (and sent), the remote value wins without it
	public void synchronizeUserDataset(Action _callback, Func<string, string, string> _conflict)
	{
		__syncStatus = -3;

		if (isAuthDone() && !__newIdentity)
		{
			foreach (KeyValuePair<string, string> l_remote in CognitoServer.Pull(__identity, __datasetName, __datasetSyncCount, out __datasetSyncCount))
			{
				bool l_conflict = _conflict != null && __datasetChanges.Contains(l_remote.Key);

				__dataset[l_remote.Key] = l_conflict ? _conflict(l_remote.Key, l_remote.Value) : l_remote.Value;

				if (!l_conflict)
				{
					__datasetChanges.Remove(l_remote.Key);
				}
			}

			Dictionary<string, string> l_changes = new Dictionary<string, string>();

			foreach (string l_key in __datasetChanges)
			{
				l_changes[l_key] = __dataset[l_key];
			}

			__datasetSyncCount = CognitoServer.Push(__identity, __datasetName, l_changes);
			__datasetChanges.Clear();
			__syncStatus = 0;
		}

		_callback();
	}

	//! 0 ok, -3 failed
	public int getSyncStatus()
	{
		return __syncStatus;
	}

	// ------------------------------------------------------- //
	// DYNAMO DB
	// ------------------------------------------------------- //

	//! the item of the keys, null if none
	public void dbFindItem<T>(object _hashKey, object _rangeKey, Action<T> _callback)
	{
		T l_item = default(T);

		try
		{
			l_item = dbContext().LoadAsync<T>(_hashKey, _rangeKey).GetAwaiter().GetResult();
		}
		catch (Exception e)
		{
			Debug.LogError("[ISAWS.dbFindItem] " + e.Message);
		}

		_callback(l_item);
	}

	//! the items of a global secondary index's hash key (the index is named as its hash key)
	public void dbFindItemsFromIndex<T>(string _indexName, string _hashKey, Action<List<T>> _callback)
	{
		List<T> l_items = new List<T>();

		try
		{
			QueryOperationConfig l_query = new QueryOperationConfig { IndexName = _indexName, KeyExpression = new Expression { ExpressionStatement = _indexName + " = :v" } };
			l_query.KeyExpression.ExpressionAttributeValues[":v"] = _hashKey;

			l_items = dbContext().FromQueryAsync<T>(l_query).GetRemainingAsync().GetAwaiter().GetResult();
		}
		catch (Exception e)
		{
			Debug.LogError("[ISAWS.dbFindItemsFromIndex] " + e.Message);
		}

		_callback(l_items);
	}

	//! callback: 0 saved, -1 error. _ignoreNullValues: the item's null fields keep their stored value
	public void dbSaveItem<T>(T _item, Action<int> _callback, bool _ignoreNullValues)
	{
		int l_error = 0;

		try
		{
			dbContext().SaveAsync(_item, new SaveConfig { IgnoreNullValues = _ignoreNullValues }).GetAwaiter().GetResult();
		}
		catch (Exception e)
		{
			Debug.LogError("[ISAWS.dbSaveItem] " + e.Message);

			l_error = -1;
		}

		if (_callback != null)
		{
			_callback(l_error);
		}
	}

	protected IDynamoDBContext dbContext()
	{
		if (__dbContext == null)
		{
			createTables();

			__dbContext = new DynamoDBContextBuilder().WithDynamoDBClient(() => __dbClient).Build();
		}

		return __dbContext;
	}

	//! creates the tables of the schema that are missing, and waits until they are all active
	protected void createTables()
	{
		List<string> l_tables = __dbClient.ListTablesAsync().GetAwaiter().GetResult().TableNames;

		XmlDocument l_doc = new XmlDocument();
		l_doc.LoadXml(((TextAsset)Resources.Load(TABLES_PATH)).text);

		foreach (XmlElement l_table in l_doc.DocumentElement.SelectNodes("table"))
		{
			string l_name = l_table.GetAttribute("name");

			if (!l_tables.Contains(l_name))
			{
				CreateTableRequest l_request = new CreateTableRequest { TableName = l_name, BillingMode = BillingMode.PAY_PER_REQUEST, AttributeDefinitions = new List<AttributeDefinition>() };
				l_request.KeySchema = dbKeys(l_table, l_request.AttributeDefinitions);

				foreach (XmlElement l_index in l_table.SelectNodes("index"))
				{
					l_request.GlobalSecondaryIndexes ??= new List<GlobalSecondaryIndex>();
					l_request.GlobalSecondaryIndexes.Add(new GlobalSecondaryIndex { IndexName = l_index.GetAttribute("name"), KeySchema = dbKeys(l_index, l_request.AttributeDefinitions), Projection = new Projection { ProjectionType = ProjectionType.ALL } });
				}

				try
				{
					__dbClient.CreateTableAsync(l_request).GetAwaiter().GetResult();
				}
				catch (ResourceInUseException)
				{
					//! created meanwhile by another client
				}
			}

			while (__dbClient.DescribeTableAsync(l_name).GetAwaiter().GetResult().Table.TableStatus != TableStatus.ACTIVE)
			{
				Thread.Sleep(50);
			}
		}
	}

	//! the <key> nodes of a table or index, their attributes defined once
	protected List<KeySchemaElement> dbKeys(XmlElement _node, List<AttributeDefinition> _attributes)
	{
		List<KeySchemaElement> l_keys = new List<KeySchemaElement>();

		foreach (XmlElement l_key in _node.SelectNodes("key"))
		{
			string l_name = l_key.GetAttribute("name");

			l_keys.Add(new KeySchemaElement(l_name, l_key.GetAttribute("kind")));

			if (!_attributes.Exists(a => a.AttributeName == l_name))
			{
				_attributes.Add(new AttributeDefinition(l_name, l_key.GetAttribute("type")));
			}
		}

		return l_keys;
	}

}
