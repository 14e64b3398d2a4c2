/*
 * Holds one balance transaction (a timestamp, a non-negative amount, a type code and two free-text
 * parameters) and turns it into a signed balance change through getAmountToAdd. Instances are
 * either built fresh, stamped with the current time, or rebuilt from text that export produced. In
 * that text each field sits under a short key and is serialized by ISString with ']' and '[' as
 * separators. Equality compares the joined field string from getUniqID rather than object
 * identity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class ISPermissionYRCTransaction
{
    public const string FIELD_DATE = "d";
    public const string FIELD_AMOUNT = "a";
    public const string FIELD_TYPE = "t";
    public const string FIELD_PARAM1 = "p1";
    public const string FIELD_PARAM2 = "p2";

    public const int TYPE_UNKNOWN = 0;
    public const int TYPE_IN_YRCASH = 1;
    public const int TYPE_OUT_BUY = 2;

    protected DateTime __date;
    protected int __amount;
    protected int __type;
    protected string __param1;
    protected string __param2;

    public ISPermissionYRCTransaction()
    {
        init();
    }

    /// <summary>
    /// Skips init, so any key missing from the input leaves its field at the type default
    /// (DateTime.MinValue, 0, null).
    /// </summary>
    public ISPermissionYRCTransaction(string _input)
    {
        import(_input);
    }

    public ISPermissionYRCTransaction(int _type = TYPE_UNKNOWN, int _amount = 0, string _param1 = "", string _param2 = "")
    {
        init(_type, _amount, _param1, _param2);
    }

    public bool equals(ISPermissionYRCTransaction _transaction)
    {
        return (getUniqID() == _transaction.getUniqID());
    }

    /// <summary>
    /// The amount is kept non-negative, so a deposit of 50 gives +50, a purchase of 50 gives -50,
    /// and any other type code gives 0.
    /// </summary>
    public int getAmountToAdd()
    {
        switch (__type)
        {
            case TYPE_IN_YRCASH:
                return __amount;
            case TYPE_OUT_BUY:
                return -Math.Abs(__amount);
        }
        return 0;
    }

    public string getUniqID()
    {
        return __date.ToString() + "_" + __amount.ToString() + "_" + __type.ToString() + "_" + __param1 + "_" + __param2;
    }

    public void import(string _input)
    {
        // Malformed date or number text makes DateTime.Parse or int.Parse throw, and any fields
        // assigned before that point keep their new values.
        Dictionary<string, string> dict = ISString.DeserializeDictionary(_input, ']', '[');
        if (dict.ContainsKey(FIELD_DATE))
        {
            __date = DateTime.Parse(dict[FIELD_DATE], CultureInfo.InvariantCulture);
        }
        if (dict.ContainsKey(FIELD_AMOUNT))
        {
            setAmount(int.Parse(dict[FIELD_AMOUNT]));
        }
        if (dict.ContainsKey(FIELD_TYPE))
        {
            __type = int.Parse(dict[FIELD_TYPE]);
        }
        if (dict.ContainsKey(FIELD_PARAM1))
        {
            __param1 = dict[FIELD_PARAM1];
        }
        if (dict.ContainsKey(FIELD_PARAM2))
        {
            __param2 = dict[FIELD_PARAM2];
        }
    }

    public string export()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(FIELD_DATE, __date.ToString(CultureInfo.InvariantCulture));
        dict.Add(FIELD_AMOUNT, __amount.ToString());
        dict.Add(FIELD_TYPE, __type.ToString());
        dict.Add(FIELD_PARAM1, __param1);
        dict.Add(FIELD_PARAM2, __param2);
        return ISString.Serialize(dict, ']', '[');
    }

    protected void init(int _type = TYPE_UNKNOWN, int _amount = 0, string _param1 = "", string _param2 = "")
    {
        __date = DateTime.Now;
        __type = _type;
        setAmount(_amount);
        __param1 = _param1;
        __param2 = _param2;
    }

    protected void setAmount(int _amount)
    {
        // Stores the absolute value, so -30 becomes 30; the sign of a balance change comes only
        // from the type.
        __amount = _amount;	// >= 0 only
        if (__amount < 0)
        {
            __amount = __amount * -1;
        }
    }
}
