using System.Xml;

//! A goal of a challenge: its type (wave_score, wave_length, barrel_length, barrel_number, barrel_depth, barrel_claim,
//! trick_number, trick_timing, trick_number_barrel, step_trick_number), the value to reach and the trick (or turn step) it is about
public class ISJourneyChallengeGoal
{
	protected string __type;
	protected int __threshold;
	protected string __trickCode = string.Empty;

	public void loadDataFromXML(XmlNode _node)
	{
		__type = _node.Attributes["type"].Value;
		__threshold = int.Parse(_node.Attributes["threshold"].Value);
		if (_node.Attributes["trick"] != null) __trickCode = _node.Attributes["trick"].Value;
	}

	public string getType() { return __type; }
	public int getThreshold() { return __threshold; }
	public string getTrickCode() { return __trickCode; }
	public string getIconName() { return "challenge_" + __type; }
}
