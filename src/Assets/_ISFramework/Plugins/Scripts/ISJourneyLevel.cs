/*
 * One journey level, read from an XML level node together with the region code and position that
 * the caller passes in. The level gets its id, spot, boss flag, map pin and line start, and a
 * challenge built from its "challenge" child node with the boss flag. The next level id stays -1
 * until setNextLevelId sets it.
 */
using System.Xml;

public class ISJourneyLevel
{
	protected int __id;
	protected string __region;
	protected int __index;
	protected int __spotId;
	protected bool __boss;
	/// <summary>
	/// -1 until setNextLevelId is called.
	/// </summary>
	protected int __nextLevelId = -1;
	protected int __pinX, __pinY, __ptX, __ptY;	//! region map: spot pin and start of its line
	protected ISJourneyChallenge __challenge;

	public void loadDataFromXML(XmlNode _node, string _region, int _index)
	{
		__region = _region;
		__index = _index;
		// Required attributes (id, spot, pin_x, pin_y, pt_x, pt_y) throw when missing or not
		// integers.
		__id = int.Parse(_node.Attributes["id"].Value);
		__spotId = int.Parse(_node.Attributes["spot"].Value);
		// Optional: a missing boss attribute, or any value other than "1", means not a boss.
		__boss = _node.Attributes["boss"] != null && _node.Attributes["boss"].Value == "1";
		__pinX = int.Parse(_node.Attributes["pin_x"].Value);
		__pinY = int.Parse(_node.Attributes["pin_y"].Value);
		__ptX = int.Parse(_node.Attributes["pt_x"].Value);
		__ptY = int.Parse(_node.Attributes["pt_y"].Value);
		__challenge = new ISJourneyChallenge();
		__challenge.loadDataFromXML(_node.SelectSingleNode("challenge"), __boss);
	}

	public void setNextLevelId(int _levelId)
	{
		__nextLevelId = _levelId;
	}

	//! Localization key of the local rider's tip for this level
	public string createTipKey()
	{
		// For example, id 12 gives "levelinfos_tip_12".
		return "levelinfos_tip_" + __id;
	}

	public int getId() { return __id; }
	public string getRegion() { return __region; }
	public int getIndex() { return __index; }
	public int getSpotId() { return __spotId; }
	public bool isBoss() { return __boss; }
	public int getNextLevelId() { return __nextLevelId; }
	public int getPinX() { return __pinX; }
	public int getPinY() { return __pinY; }
	public int getPtX() { return __ptX; }
	public int getPtY() { return __ptY; }
	public ISJourneyChallenge getChallenge() { return __challenge; }
}
