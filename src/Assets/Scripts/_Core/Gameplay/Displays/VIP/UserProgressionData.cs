using System.Collections.Generic;

//! Progression of the legacy XML user (User.cs): the last spot unlocked, the best result of each spot and the tutorials done.
public class UserProgressionData
{
	public int LastSpotUnlocked;
	public List<SpotResult> SpotResults = new List<SpotResult>();
	public List<string> TutorialsDone = new List<string>();

	public int GetLastSpotUnlocked()
	{
		return LastSpotUnlocked;
	}

	//! spot id -> [stars, score], the journey plug-in's results, from each spot result's export (id, strs, pts)
	public string exportSpotResults()
	{
		Dictionary<string, List<string>> results = new Dictionary<string, List<string>>();
		foreach (SpotResult result in SpotResults)
		{
			Dictionary<string, string> spot = ISString.DeserializeDictionary(result.export(), ']', '[');
			results[spot["id"]] = new List<string> { spot["strs"], spot["pts"] };
		}
		return ISString.Serialize(results, ']', '[', ',');
	}

	public List<string> getTutorialsDone()
	{
		return TutorialsDone;
	}
}
