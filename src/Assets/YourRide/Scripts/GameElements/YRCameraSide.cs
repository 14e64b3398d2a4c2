/// <summary>
/// Which side a camera covers: left, right or both.
/// </summary>
public enum YRCameraSide
{
	LEFT,
	RIGHT,
	BOTH
}
