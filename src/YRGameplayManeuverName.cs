/// <summary>
/// Names of the gameplay maneuvers, used as keys of GameplayManeuver's unlock table.
/// </summary>
public enum YRGameplayManeuverName
{
	BOTTOM_TAKEOFF,
	CUTBACK_SPEEDCHECK,
	TUBE,
	STALL,
	CAMERA
}
