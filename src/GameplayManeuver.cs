/*
 * Pairs each maneuver name with its UnlockedAtSpot value from a fixed static table.
 * GetManeuverFromName returns the first table entry with that name, or null if no entry matches.
 */
using System.Collections.Generic;

//! a gameplay maneuver (button) and the level that unlocks it (0 = always unlocked)
public class GameplayManeuver
{
	public YRGameplayManeuverName Name;
	public int UnlockedAtSpot;

	/// <summary>
	/// Each of the five enum names appears once here; TUBE and STALL share the value 100.
	/// </summary>
	static readonly List<GameplayManeuver> MANEUVERS = new List<GameplayManeuver>
	{
		new GameplayManeuver(YRGameplayManeuverName.CUTBACK_SPEEDCHECK, 4),
		new GameplayManeuver(YRGameplayManeuverName.BOTTOM_TAKEOFF, 13),
		new GameplayManeuver(YRGameplayManeuverName.TUBE, 100),
		new GameplayManeuver(YRGameplayManeuverName.STALL, 100),
		new GameplayManeuver(YRGameplayManeuverName.CAMERA, 102)
	};

	public GameplayManeuver(YRGameplayManeuverName _name, int _unlockedAtSpot)
	{
		Name = _name;
		UnlockedAtSpot = _unlockedAtSpot;
	}

	public static GameplayManeuver GetManeuverFromName(YRGameplayManeuverName _name)
	{
		return MANEUVERS.Find(m => m.Name == _name);
	}
}
