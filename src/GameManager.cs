using System.Collections.Generic;
using UnityEngine;

//! Player settings kept for the session: sound switches and the boosters of the next run
public class GameManager : Singleton<GameManager>
{
	public bool SoundEffectsActivated = true;
	public bool AmbianceAndMusicActivated = true;

	public List<Booster> ActiveBoosters = new List<Booster>();

	//! 1 = no boost
	public float GetBoosterValue_Tube()
	{
		Booster b = ActiveBoosters.Find(x => x.IsTube());
		return b != null ? b.Value : 1f;
	}

	public float GetBoosterValue_Trick()
	{
		Booster b = ActiveBoosters.Find(x => x.IsTrick());
		return b != null ? b.Value : 1f;
	}
}
