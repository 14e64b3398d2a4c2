/// <summary>
/// Rider states: paddling, take-off, late take-off, on the wave, in the air, crash.
/// </summary>
public enum YRRiderState
{
	PADDLING,
	TAKE_OFF,
	LATE_TAKE_OFF,
	ON_WAVE,
	IN_AIR,
	CRASH
}
