/*
 * Registered with the engine launcher as a run listener. It passes each event, each per-update
 * tick, and each barrel or turn progress callback unchanged to its gameplay controller, which does
 * all the handling.
 */
using UnityEngine;

public class YRGamePlayRunListener : YREngineRunListener
{
	public YRGamePlayRunListener(YRGamePlayController _ctrl)
	{
		__ctrl = _ctrl;
	}

	public override void onEvent(YREngineRunEvent _event)
	{
		__ctrl.onRunEvent(_event);
	}

	public override void onUpdate(float _dt)
	{
		__ctrl.onUpdate(_dt);
	}

	public override void onUpdateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
		__ctrl.onUpdateBarrel(_length, _depthBonus, _claimBonus, _progressionToDeep, _progressionToSuperDeep, _progressionToClaim);
	}

	public override void onUpdateTurn(float _progression, bool _goingLeft)
	{
		__ctrl.onUpdateTurn(_progression, _goingLeft);
	}

	protected YRGamePlayController __ctrl;
}
