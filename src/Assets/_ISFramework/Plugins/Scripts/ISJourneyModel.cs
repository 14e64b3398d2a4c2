/*
 * Builds the journey from the "region" nodes of the plugin's XML. Each region is stored by its
 * code and numbered by its position in the data, and every level of every region also goes into
 * one map keyed by level id. Lookups return null or an empty string when nothing matches.
 * getNextRegionCode finds a region's successor by that index.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ISJourneyModel : ISPluginModelInterface
{
	protected Dictionary<string, ISJourneyRegion> __regions;
	protected Dictionary<int, ISJourneyLevel> __levels;

	public ISJourneyModel()
	{
		Debug.Log("[ISJourneyModel] creation");
	}

	public override void loadDataFromXML(XmlNode _node)
	{
		Debug.Log("[ISJourneyModel] loadDataFromXML");
		// Each load replaces both maps, so a second load drops the earlier data.
		__regions = new Dictionary<string, ISJourneyRegion>();
		__levels = new Dictionary<int, ISJourneyLevel>();
		foreach (XmlNode regionNode in _node.SelectNodes("region"))
		{
			ISJourneyRegion region = new ISJourneyRegion();
			// The count before Add gives 0, 1, 2… in document order, which getNextRegionCode
			// relies on.
			region.loadDataFromXML(regionNode, __regions.Count);
			// Dictionary.Add throws on a duplicate region code.
			__regions.Add(region.getCode(), region);
			foreach (ISJourneyLevel level in region.getLevels())
			{
				// Level ids must be unique across all regions, or Add throws.
				__levels.Add(level.getId(), level);
			}
		}
	}

	//! The journey has no data to override
	public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
	{
	}

	public Dictionary<string, ISJourneyRegion> getRegions()
	{
		return __regions;
	}

	public ISJourneyRegion findRegion(string _code)
	{
		ISJourneyRegion region;
		// On a miss, TryGetValue leaves region null, which is what callers get back.
		__regions.TryGetValue(_code, out region);
		return region;
	}

	public ISJourneyLevel getLevel(int _levelId)
	{
		ISJourneyLevel level;
		__levels.TryGetValue(_levelId, out level);
		return level;
	}

	//! Regions follow each other in the order of the data
	public string getNextRegionCode(string _code)
	{
		ISJourneyRegion region = findRegion(_code);
		if (region == null) return string.Empty;
		foreach (KeyValuePair<string, ISJourneyRegion> pair in __regions)
		{
			// For example, a region with index 1 yields the code of the region with index 2; for
			// the last region the loop ends and an empty string is returned.
			if (pair.Value.getIndex() == region.getIndex() + 1) return pair.Key;
		}
		return string.Empty;
	}

	public string getRegionCodeOfLevelWithSpot(int _spotId)
	{
		foreach (KeyValuePair<int, ISJourneyLevel> pair in __levels)
		{
			// The first level with that spot, in dictionary enumeration order, decides the region;
			// no match gives an empty string.
			if (pair.Value.getSpotId() == _spotId) return pair.Value.getRegion();
		}
		return string.Empty;
	}
}
