/*
 * Holds one region of the journey map as read from its XML node: its code, name and place in the
 * region order, its levels in document order, and how the world map draws it (position, info
 * offset, atlas sprite and scale, box colliders). loadDataFromXML fills everything in one pass and
 * chains each level to the next; the getters only read what it built.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class ISJourneyRegion
{
	protected string __code;
	protected string __name;
	protected int __index;
	protected List<ISJourneyLevel> __levels = new List<ISJourneyLevel>();

	// World map display
	protected Vector3 __uiPosition;
	protected Vector3 __uiInfosDelta;
	protected string __atlasName;
	protected string __atlasSpriteName;
	protected Vector3 __atlasImgScale;
	protected List<Vector3> __colliderCenters = new List<Vector3>();
	protected List<Vector3> __colliderSizes = new List<Vector3>();

	public void loadDataFromXML(XmlNode _node, int _index)
	{
		__index = _index;
		__code = _node.Attributes["code"].Value;
		__name = _node.Attributes["name"].Value;
		__uiPosition = ParseVector3(_node.Attributes["ui_position"].Value);
		__uiInfosDelta = ParseVector3(_node.Attributes["ui_infos_delta"].Value);
		__atlasName = _node.Attributes["atlas"].Value;
		__atlasSpriteName = _node.Attributes["atlas_sprite"].Value;
		__atlasImgScale = ParseVector3(_node.Attributes["atlas_scale"].Value);
		foreach (XmlNode colliderNode in _node.SelectNodes("collider"))
		{
			// Centers and sizes are appended together, so index i of both lists is the same
			// collider, as the paired getters below expect.
			__colliderCenters.Add(ParseVector3(colliderNode.Attributes["center"].Value));
			__colliderSizes.Add(ParseVector3(colliderNode.Attributes["size"].Value));
		}
		foreach (XmlNode levelNode in _node.SelectNodes("level"))
		{
			ISJourneyLevel level = new ISJourneyLevel();
			// The level's index in its region is the count before it is added: 0, 1, 2 in document
			// order.
			level.loadDataFromXML(levelNode, __code, __levels.Count);
			// A level leads to the next one of its region; the last one (the boss) to none
			if (__levels.Count > 0) __levels[__levels.Count - 1].setNextLevelId(level.getId());
			__levels.Add(level);
		}
	}

	//! "x,y,z"
	public static Vector3 ParseVector3(string _value)
	{
		// Invariant culture, so "1.5,0,-2" reads as (1.5, 0, -2) whatever the device locale; fewer
		// than three parts throws.
		string[] tab = _value.Split(',');
		return new Vector3(float.Parse(tab[0], CultureInfo.InvariantCulture), float.Parse(tab[1], CultureInfo.InvariantCulture), float.Parse(tab[2], CultureInfo.InvariantCulture));
	}

	public string getCode() { return __code; }
	public string getName() { return __name; }
	public int getIndex() { return __index; }
	public List<ISJourneyLevel> getLevels() { return __levels; }
	public int getLevelIdAt(int _index) { return __levels[_index].getId(); }
	/// <summary>
	/// Counts every level of the region, the boss included.
	/// </summary>
	public int getNbLevelsTodo() { return __levels.Count; }

	public Vector3 getUIPosition() { return __uiPosition; }
	public Vector3 getUIInfosDelta() { return __uiInfosDelta; }
	public string getAtlasName() { return __atlasName; }
	public string getAtlasSpriteName() { return __atlasSpriteName; }
	public Vector3 getAtlasImgScale() { return __atlasImgScale; }
	public int getNbBoxColliders() { return __colliderCenters.Count; }
	public Vector3 getBoxColliderCenterAt(int _index) { return __colliderCenters[_index]; }
	public Vector3 getBoxColliderSizeAt(int _index) { return __colliderSizes[_index]; }
}
