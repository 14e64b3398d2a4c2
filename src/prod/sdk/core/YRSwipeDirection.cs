/// <summary>
/// The eight compass directions of a swipe, clockwise from north, plus NONE, which is the default
/// value 0.
/// </summary>
public enum YRSwipeDirection
{
	NONE,
	N,
	NE,
	E,
	SE,
	S,
	SW,
	W,
	NW
}
