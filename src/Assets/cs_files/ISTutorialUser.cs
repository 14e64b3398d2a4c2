/*
 * Keeps the codes of the tutorials the user has finished, stored in the "tutook" field as a
 * comma-separated list. A merge conflict is resolved by the union of the local and remote codes.
 * addTutorialDone ignores codes already in the list and raises its event only for a new code.
 */
using System.Collections.Generic;

//! The tutorials the user has finished (tt_tutook: "code1,code2")
public class ISTutorialUser : ISPluginUserInterface
{
	public const string EVENT_NAME_TUTORIAL_DONE = "tutorial_done";
	public const string FIELD_TUTORIALS_DONE = "tutook";

	protected List<string> __done = new List<string>();

	public ISTutorialUser(ISPluginInterface _plugin) : base(_plugin)
	{
	}

	public override void reset()
	{
		__done.Clear();
	}

	public override void loadDefault()
	{
		__done.Clear();
	}

	public override void load(Dictionary<string, string> _data)
	{
		// A missing field reads as an empty string.
		__done = ISString.DeserializeList(readFieldValue(_data, FIELD_TUTORIALS_DONE, string.Empty), ',');
	}

	public override void export(ref Dictionary<string, string> _data)
	{
		addFieldValue(ref _data, FIELD_TUTORIALS_DONE, ISString.Serialize(__done, ','));
	}

	//! done here or there
	public override string mergeConflict(string _keySuffix, string _remoteValue)
	{
		// Fields other than the tutorials list take the remote value.
		if (_keySuffix != FIELD_TUTORIALS_DONE) return _remoteValue;
		foreach (string code in ISString.DeserializeList(_remoteValue, ','))
		{
			// Local order is kept and new remote codes are appended. For example, local "a,b" and
			// remote "b,c" give "a,b,c".
			if (!__done.Contains(code)) __done.Add(code);
		}
		return ISString.Serialize(__done, ',');
	}

	public bool isTutorialDone(string _code)
	{
		return __done.Contains(_code);
	}

	public void addTutorialDone(string _code)
	{
		if (isTutorialDone(_code)) return;
		__done.Add(_code);
		sendOnChanged(EVENT_NAME_TUTORIAL_DONE, true);
	}
}
