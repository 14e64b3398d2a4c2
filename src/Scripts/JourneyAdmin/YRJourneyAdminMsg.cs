/*
 * Holds one journey admin message read from a string dictionary: a comment and a reward type with
 * two parameters. init clears every field to empty before copying the keys that are present.
 * Missing keys therefore read back as empty strings, and unknown keys are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRJourneyAdminMsg
{
	protected const string FIELD_NAME_COMMENT = "comment";
    protected const string FIELD_NAME_REWARD_TYPE = "reward_type";
    protected const string FIELD_NAME_REWARD_PARAM1 = "reward_p1";
    protected const string FIELD_NAME_REWARD_PARAM2 = "reward_p2";

    protected string __comment = string.Empty;
    protected string __rewardType = string.Empty;
    protected string __rewardParam1 = string.Empty;
    protected string __rewardParam2 = string.Empty;

    public YRJourneyAdminMsg(Dictionary<string, string> _data)
    {
        this.init(_data);
    }
    protected void reset()
    {
        __comment = string.Empty;
        __rewardType = string.Empty;
        __rewardParam1 = string.Empty;
        __rewardParam2 = string.Empty;
    }

    /// <summary>
    /// A null dictionary throws on the first lookup; values are kept as given, with no parsing of
    /// the parameters.
    /// </summary>
    protected void init(Dictionary<string, string> _data)
    {
        this.reset();

        if (_data.ContainsKey(FIELD_NAME_COMMENT))
        {
            __comment = _data[FIELD_NAME_COMMENT];
        }

        if (_data.ContainsKey(FIELD_NAME_REWARD_TYPE))
        {
            __rewardType = _data[FIELD_NAME_REWARD_TYPE];
        }

        if (_data.ContainsKey(FIELD_NAME_REWARD_PARAM1))
        {
            __rewardParam1 = _data[FIELD_NAME_REWARD_PARAM1];
        }

        if (_data.ContainsKey(FIELD_NAME_REWARD_PARAM2))
        {
            __rewardParam2 = _data[FIELD_NAME_REWARD_PARAM2];
        }
    }

    public string getComment()
    {
        return __comment;
    }

    public string getRewardType()
    {
        return __rewardType;
    }

    public string getParam1()
    {
        return __rewardParam1;
    }

    public string getParam2()
    {
        return __rewardParam2;
    }
}
