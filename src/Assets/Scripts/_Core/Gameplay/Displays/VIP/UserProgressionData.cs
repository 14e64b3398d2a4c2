using System.Collections.Generic;
using System.Xml.Serialization;

//! Progression of the legacy XML user (User.cs): the last spot unlocked, the best result of each spot and the tutorials done.
public class UserProgressionData
{
	public int LastSpotUnlocked;
	public List<SpotResult> SpotResults = new List<SpotResult>();
	public List<string> TutorialsDone = new List<string>();

	public class SpotResult
	{
		[XmlAttribute] public int Spot;
		[XmlAttribute] public int Stars;
		[XmlAttribute] public int Score;
	}

	public int GetLastSpotUnlocked()
	{
		return LastSpotUnlocked;
	}

	//! spot id -> [stars, score], the journey plug-in's results
	public string exportSpotResults()
	{
		Dictionary<string, List<string>> results = new Dictionary<string, List<string>>();
		foreach (SpotResult result in SpotResults)
		{
			results[result.Spot.ToString()] = new List<string> { result.Stars.ToString(), result.Score.ToString() };
		}
		return ISString.Serialize(results, ']', '[', ',');
	}

	public List<string> getTutorialsDone()
	{
		return TutorialsDone;
	}
}
