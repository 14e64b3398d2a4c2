/*
 * Collects the boosters chosen for a play session in a list, adding each one at most once, and
 * hands out that same list to readers.
 */
using UnityEngine ;
using System.Collections.Generic ;
using YorRPlayerProfile;
using YorRClassicVersionJalriDex;

public class BoosterSelectionForGameplay
{
	private List<Booster> m_ActiveBoosters = new List<Booster>() ;

	public List<Booster> ActiveBoosters 
	{
		get { return m_ActiveBoosters ; }
	}

	/// <summary>
	/// Adds the booster to active booster list.
	/// </summary>
	/// <param name="booster">Booster.</param>
	public void AddBoosterToActiveBoosterList(Booster booster)
	{
		// A booster already in the list is not added again; only a warning is logged.
		if(m_ActiveBoosters.Contains(booster))
		{
			Debug.LogWarning("Booster is already in the active list : " + booster.BoosterId) ;
		}
		else
		{
			m_ActiveBoosters.Add(booster) ;
		}
	}
}
