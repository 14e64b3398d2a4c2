/*
 * Holds the timing data for one maneuver animation: its fall id, whether it falls at exit, its
 * version, and the wave size and timing it applies to. The init methods fill in durations after
 * construction, and isAvailable filters animations by timing and wave size.
 */
using UnityEngine;

public class YRManeuverAnimation 
{
	protected int	__version;
	protected int	__waveSize;
	protected int	__timing;
	
	protected float	__duration;
	protected float __playDuration;
	protected float __exitDuration;
	protected float __exitPlayDuration;
	protected float __airDownDuration;
	
	protected bool	__fallAtExit;
	protected int	__fallId;
	
	
	public YRManeuverAnimation(int _fallId = 0, bool _fallAtExit = false, int _waveSize = 0, int _timing = 0, int _version = 0)
	{
		__fallId = _fallId;
		__fallAtExit = _fallAtExit;
		__version = _version;
		__waveSize = _waveSize;
		__timing = _timing;
	}
	
	public int getFallId()
	{
		return __fallId;
	}
	
	public bool fallAtExit()
	{
		return __fallAtExit;
	}
	
	public void initNormal(float _duration, float _playDuration)
	{
		__duration = _duration;
		__playDuration = _playDuration;
	}
	
	/// <summary>
	/// The air-up duration is stored in __duration, so initAir and initNormal overwrite each
	/// other's value, and getDuration and getAirUpDuration return the same field.
	/// </summary>
	public void initAir(float _airUpDuration, float _airDownDuration)
	{
		__duration = _airUpDuration;
		__airDownDuration = _airDownDuration;
	}	
	
	public void initExit(float _exitDuration, float _exitPlayDuration)
	{
		__exitDuration = _exitDuration;
		__exitPlayDuration = _exitPlayDuration;
	}
	
	public bool isAvailable(int _timing, int _waveSize)
	{
		// Each check passes on an exact match or when the stored value is its ALL constant; both
		// checks must pass for the animation to be available.
		if (_timing != __timing && __timing != YRTimingCalculator.TIMING_ALL)
		{
			return false;
		}
		
		if (_waveSize != __waveSize && __waveSize != YRTimingCalculator.WAVE_SIZE_ALL)
		{
			return false;
		}
		
		return true;
	}
	
	public int getVersion()
	{
		return __version;
	}
	
	public float getDuration()
	{
		return __duration;
	}
	
	public float getPlayDuration()
	{
		return __playDuration;
	}
	
	public float getAirUpDuration()
	{
		return __duration;
	}
	
	public float getAirDownDuration()
	{
		return __airDownDuration;
	}

	
	public float getExitDuration()
	{
		return __exitDuration;
	}

	public float getExitPlayDuration()
	{
		return __exitPlayDuration;
	}	
}
