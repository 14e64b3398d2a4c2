/*
 * Keeps one player's permission state: a level, a YRC balance, owned items grouped by type, and a
 * log of YRC transactions. load and export map this state to string fields of a flat dictionary,
 * and ISString serialization nests the items and transactions inside those fields. mergeConflict
 * reconciles one field at a time against a remote copy. addYRC, subYRC, addItem and setLevel each
 * raise an event through sendOnChanged. The balance can also be rebuilt by summing the transaction
 * log, and merging the balance field does exactly that.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ISPermissionUser : ISPluginUserInterface
{
	/// <summary>
	/// Event names passed to createEvent on each change; the EVENT_PARAM_* keys below name the
	/// values attached to those events.
	/// </summary>
	public const string EVENT_NAME_YRC_SET	            = "yrc_set";
    public const string EVENT_NAME_YRC_ADD              = "yrc_add";
    public const string EVENT_NAME_YRC_SUB              = "yrc_sub";
    public const string EVENT_NAME_ITEM_ADD	            = "item_add";
    public const string EVENT_NAME_LEVEL_SET            = "level_set";

    public const string EVENT_PARAM_LEVEL               = "level";
    public const string EVENT_PARAM_AMOUNT              = "amount";
    public const string EVENT_PARAM_NEWAMOUNT           = "newamount";
    public const string EVENT_PARAM_ID                  = "id";
    public const string EVENT_PARAM_TYPE                = "type";
    public const string EVENT_PARAM_1                   = "p1";
    public const string EVENT_PARAM_2                   = "p2";

    /// <summary>
    /// Keys under which export writes and load reads each value; mergeConflict receives the same
    /// keys as _keySuffix.
    /// </summary>
    public const string FIELD_LEVEL                     = "lvl";
	public const string FIELD_YRC	                    = "yrc";
    public const string FIELD_ITEMS                     = "items";
    public const string FIELD_TRANSACTIONS              = "trans";
    public const string FIELD_TRANSACTIONS_NB           = "trans_nb";

    protected int __level;
    /// <summary>
    /// Cached balance: updateYRCFromTransactions can overwrite it with the sum of __transactions.
    /// </summary>
    protected int __yrc;
    protected Dictionary<string, List<string>> __items;
    protected List<ISPermissionYRCTransaction> __transactions;

    /// <summary>
    /// The collections are created here so that reset's Clear calls, ownItem and addItem work
    /// before any load.
    /// </summary>
    public ISPermissionUser(ISPluginInterface _plugin)
        : base(_plugin)
    {
        __items = new Dictionary<string, List<string>>();
        __transactions = new List<ISPermissionYRCTransaction>();
    }

    /// <summary>
    /// Level used by reset and loadDefault, and by load when the data has no level field.
    /// </summary>
    public static int DEFAULT_FIELD_LEVEL = 0;

    public override void reset()
    {
        __level = DEFAULT_FIELD_LEVEL;
        __yrc = 0;
        __items.Clear();
        __transactions.Clear();
    }
	
    public override void loadDefault()
    {
        __level = DEFAULT_FIELD_LEVEL;
        // Goes through addYRC, so the starting amount is also logged as a transaction and saved; a
        // non-positive default adds nothing.
        addYRC(ISPermission.CONFIG_USER_YRC_DEFAULT, ISPermission.CONFIG_USER_YRC_DEFAULT_TRANSACTION);
    }

    /// <summary>
    /// Missing fields fall back to their defaults, and items and transactions are replaced by newly
    /// deserialized collections rather than merged.
    /// </summary>
    public override void load(Dictionary<string, string> _data)
    {
        // level
        __level = readFieldValueToInt(_data, FIELD_LEVEL, DEFAULT_FIELD_LEVEL);	

        // Read fields
        __yrc = readFieldValueToInt(_data, FIELD_YRC, 0);
        string itemsstr = readFieldValue(_data, FIELD_ITEMS, string.Empty);
        __items = ISString.DeserializeDictionaryOfList(itemsstr, ']', '[', ',');
        string transactionsstr = readFieldValue(_data, FIELD_TRANSACTIONS, string.Empty);
        __transactions = loadTransactions(transactionsstr);
    }

    protected List<ISPermissionYRCTransaction> loadTransactions(string _data)
    {
        List<ISPermissionYRCTransaction> toReturn = new List<ISPermissionYRCTransaction>();

        // Each comma-separated entry becomes one transaction, parsed by its string constructor.
        List<string> transactionsList = ISString.DeserializeList(_data, ',');
        for (int i = 0; i < transactionsList.Count; i++)
        {
            toReturn.Add(new ISPermissionYRCTransaction(transactionsList[i]));
        }

        return toReturn;
    }

    protected string exportTransactions()
    {
        List<string> transactionsList = new List<string>();
        for (int i = 0; i < __transactions.Count; i++)
        {
            transactionsList.Add(__transactions[i].export());
        }
        return ISString.Serialize(transactionsList, ',');
    }

    public override void export(ref Dictionary<string, string> _data)
    {        
        addFieldValue(ref _data, FIELD_LEVEL, __level);
        addFieldValue(ref _data, FIELD_YRC, __yrc);
        string itemsstr = ISString.Serialize(__items, ']', '[', ',');
        addFieldValue(ref _data, FIELD_ITEMS, itemsstr);
        string transactionsstr = exportTransactions();
        addFieldValue(ref _data, FIELD_TRANSACTIONS, transactionsstr);
        // trans_nb holds the transaction count as a string, alongside the serialized list.
        addFieldValue(ref _data, FIELD_TRANSACTIONS_NB, __transactions.Count.ToString());
    }
	
	/// <summary>
	/// Returns the value to keep for one conflicting field: items and transactions become unions of
	/// the local and remote values, YRC is recomputed locally, level goes through ISUtils.MergeMax
	/// with a reference to __level, and any other key keeps the remote value.
	/// </summary>
	public override string mergeConflict(string _keySuffix, string _remoteValue)
	{
		string toReturn = _remoteValue;
        if (_keySuffix == FIELD_LEVEL)
        {
            toReturn = ISUtils.MergeMax(ref __level, _remoteValue);
        }
        else if (_keySuffix == FIELD_YRC)
        {
            // The remote balance is ignored and the balance is rebuilt from the local log. If this
            // field is merged before the transaction field, the result counts only local
            // transactions.
            updateYRCFromTransactions();
            toReturn = __yrc.ToString();
        }
        else if (_keySuffix == FIELD_ITEMS)
        {
            toReturn = mergeItems(_remoteValue);
        }
        else if (_keySuffix == FIELD_TRANSACTIONS)
        {
            toReturn = mergeTransactions(_remoteValue);
        }
		return toReturn;
	}

    protected string mergeItems(string _remoteValue)
    {
        // Remote ids not yet owned are added with _saveChanges false, so each still raises
        // item_add but does not ask for a save.
        Dictionary<string, List<string>> _itemsRemote = ISString.DeserializeDictionaryOfList(_remoteValue, ']', '[', ',');
        foreach (KeyValuePair<string, List<string>> kv in _itemsRemote)
        {
            for (int i = 0; i < kv.Value.Count; i++)
            {
                if (!ownItem(kv.Key, kv.Value[i]))
                {
                    addItem(kv.Key, kv.Value[i], false);
                }
            }
        }
        return ISString.Serialize(__items, ']', '[', ',');
    }

    /// <summary>
    /// Adds only the remote transactions whose getUniqID is not already present, then recomputes
    /// the balance without saving. Example: local log {in 100}, remote log {in 100, out 30}: the
    /// matching in entry is skipped, out 30 is added, and the balance becomes 70.
    /// </summary>
    protected string mergeTransactions(string _remoteValue)
    {
        List<ISPermissionYRCTransaction> _transactionsRemote = loadTransactions(_remoteValue);
        for (int i = 0; i < _transactionsRemote.Count; i++)
        {
            if (!transactionExists(_transactionsRemote[i]))
            {
                __transactions.Add(_transactionsRemote[i]);
            }
        }
        updateYRCFromTransactions(false);
        return exportTransactions();
    }

    protected bool transactionExists(ISPermissionYRCTransaction _transaction)
    {
        // Linear scan comparing transactions through equals, which compares their getUniqID
        // strings.
        for (int i = 0; i < __transactions.Count; i++)
        {
            if (__transactions[i].equals(_transaction))
            {
                return true;
            }
        }
        return false;
    }

    // YRC
    public int getYRC()
    {
        return __yrc;
    }

    protected void updateYRCFromTransactions(bool _saveChanges = false)
    {
        // Sums each transaction's signed contribution. Example: in 100, out-buy 30 and one unknown
        // type give 100 - 30 + 0 = 70.
        int newYRC = 0;
        for (int i = 0; i < __transactions.Count; i++)
        {
            newYRC += __transactions[i].getAmountToAdd();
        }
        setYRC(newYRC, _saveChanges);
    }

    /// <summary>
    /// Always raises yrc_set with the new balance; _saveChanges controls only whether the change is
    /// saved.
    /// </summary>
    protected void setYRC(int _amount, bool _saveChanges = false)
    {
        __yrc = _amount;
        ISEvent evt = createEvent(EVENT_NAME_YRC_SET);
        evt.addParam(EVENT_PARAM_NEWAMOUNT, __yrc);
        sendOnChanged(evt, _saveChanges);
    }

    public void addYRC(int _amount, string _productId)
    {
        // A non-positive amount is ignored entirely: no balance change, no transaction and no
        // event. Otherwise the transaction is logged as TYPE_IN_YRCASH with the product id as its
        // first parameter, and the change is saved.
        if (_amount > 0)
		{
            __yrc += _amount;
            addYRCTransaction(ISPermissionYRCTransaction.TYPE_IN_YRCASH, _amount, _productId);
            ISEvent evt = createEvent(EVENT_NAME_YRC_ADD);
            evt.addParam(EVENT_PARAM_AMOUNT, _amount);
            evt.addParam(EVENT_PARAM_NEWAMOUNT, __yrc);
            evt.addParam(EVENT_PARAM_ID, _productId);
			sendOnChanged(evt, true);
		}
    }

    public void subYRC(int _transactionType, int _amount, string _param1 = "", string _param2 = "")
    {
        // The balance is clamped at 0, but the transaction records the full amount. Example: with
        // balance 20, subtracting 30 leaves __yrc at 0, and a TYPE_OUT_BUY entry of 30 makes a
        // later rebuild sum to -10. A type other than TYPE_OUT_BUY contributes 0 when the balance
        // is rebuilt.
        __yrc -= _amount;
        if (__yrc < 0)
        {
            __yrc = 0;
        }
        addYRCTransaction(_transactionType, _amount, _param1, _param2);
        ISEvent evt = createEvent(EVENT_NAME_YRC_SUB);
        evt.addParam(EVENT_PARAM_AMOUNT, _amount);
        evt.addParam(EVENT_PARAM_NEWAMOUNT, __yrc);
        evt.addParam(EVENT_PARAM_TYPE, _transactionType);
        evt.addParam(EVENT_PARAM_1, _param1);
        evt.addParam(EVENT_PARAM_2, _param2);
        sendOnChanged(evt, true);
    }

    protected void addYRCTransaction(int _type, int _amount, string _param1 = "", string _param2 = "")
    {
        // The transaction's own init stamps it with DateTime.Now and stores the amount as its
        // absolute value.
        ISPermissionYRCTransaction transaction = new ISPermissionYRCTransaction(_type, _amount, _param1, _param2);
        __transactions.Add(transaction);
    }

    public bool ownItem(string _itemType, string _itemId)
    {
        // An unknown item type counts as not owned.
        if (__items.ContainsKey(_itemType))
        {
            return __items[_itemType].Contains(_itemId);
        }
        return false;
    }

    public void addItem(string _itemType, string _itemId, bool _saveChanges = true)
    {
        // Creates the type's list on first use and never stores an id twice. The event is raised
        // even when the item was already owned.
        if (!__items.ContainsKey(_itemType))
        {
            __items.Add(_itemType, new List<string>());
        }

        if (!__items[_itemType].Contains(_itemId))
        {
            __items[_itemType].Add(_itemId);
        }

        // Notify event
        ISEvent evt = createEvent(EVENT_NAME_ITEM_ADD);
        evt.addParam(EVENT_PARAM_TYPE, _itemType);
        evt.addParam(EVENT_PARAM_ID, _itemId);
        sendOnChanged(evt, _saveChanges);
    }

    public List<string> getItems(string _itemType)
    {
        // Returns the stored list itself, not a copy, so changes by the caller alter this user's
        // items. Returns null for an unknown type.
        if (__items.ContainsKey(_itemType))
        {
            return __items[_itemType];
        }

        return null;
    }
    
    public int canAccessItemStatus(ISPermissionItem _item)
    {
        // Status codes: 0 unlocked, -2 level too low, -3 not available by date. The level test
        // runs first, so -2 wins when both apply. A negative level id means the item has no level
        // requirement. Example: user level 3 and item level 5 give -2.
        int toReturn = 0; //UNLOCKED

        int lvlId = _item.getLevelId();
        if (lvlId >= 0 && __level < lvlId)
        {
            toReturn = -2; //NOT_ENOUGH_LEVEL
        }

        if (toReturn == 0 && !_item.isAvailableByDate())
        {
            toReturn = -3; //NOT_AVAILABLE_BY_DATE
        }

        return toReturn;
    }

    public void setLevel(int _levelId)
    {
        // Only raises the level, never lowers it. The event and the save happen on every call,
        // carrying the resulting level.
        if (_levelId > __level)
        {
            __level = _levelId;
        }
        ISEvent evt = createEvent(EVENT_NAME_LEVEL_SET);
        evt.addParam(EVENT_PARAM_LEVEL, __level);
        sendOnChanged(evt, true);
    }
}
