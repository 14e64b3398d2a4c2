/// <summary>
/// Camera kind: the main one, CAM_GOPRO, or UNDEFINED.
/// </summary>
public enum YRCameraType
{
	UNDEFINED,
	CAM_MAIN,
	CAM_GOPRO
}
