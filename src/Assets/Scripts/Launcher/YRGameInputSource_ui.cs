/*
 * Input source fed by UI events. A swipe picks a trick from a direction-to-trick map, and the
 * engine reads that trick once through isTrickPressed. Every key-query override returns false.
 */
using System.Collections.Generic;

public class YRGameInputSource_ui : YRGameInputSource
{
	public YRGameInputSource_ui()
	{
		__swipeTricks = new Dictionary<YRSwipeDirection, string>();
		__currentTrickName = "none";
	}

	public void setTricksSwipe(Dictionary<YRSwipeDirection, string> _tricks)
	{
		// Stores the caller's dictionary itself, not a copy.
		__swipeTricks = _tricks;
	}

	public Dictionary<YRSwipeDirection, string> getTricksSwipe()
	{
		return __swipeTricks;
	}

	public void onSwipeTrick(YRSwipeDirection _direction)
	{
		// Directions not in the map are ignored. A second swipe before the engine reads the first
		// one replaces it.
		if (__swipeTricks.ContainsKey(_direction))
			__currentTrickName = __swipeTricks[_direction];
	}

	public override string isTrickPressed(float _dt)
	{
		// Returns the pending trick and resets it to "none", so each swipe is reported once.
		string trick = __currentTrickName;
		__currentTrickName = "none";
		return trick;
	}

	public override bool isTurnKeyPressed(bool _goingLeft)
	{
		return false;
	}

	public override bool isTakeoffKeyPressed(ref int _direction, ref int _type)
	{
		return false;
	}

	public override bool isUpKeyPressed()
	{
		return false;
	}

	public override bool isDownKeyPressed()
	{
		return false;
	}

	public override bool isStallKeyPressed()
	{
		return false;
	}

	public override bool isClaimKeyPressed()
	{
		return false;
	}

	public override bool isExitKeyPressed()
	{
		return false;
	}

	public override bool isCameraKeyPressed()
	{
		return false;
	}

	protected Dictionary<YRSwipeDirection, string> __swipeTricks;
	protected string __currentTrickName;
}
