/*
 * Sets the attached Light's colour from a hex string and its intensity at Start. Each setter
 * updates its field and then the light.
 */
using UnityEngine;

public class YRSun : MonoBehaviour {
	
	public string color = "FFFFFFFF";
	public float intensity = 0.35f;
	
	void Start () {
		Light theLight = GetComponent<Light>();
		theLight.color = ISUtils.HexToColor(color);
		theLight.intensity = intensity;
	}
	
	public void SetSunIntensity(float _newIntensity)
	{
		intensity = _newIntensity;
		Light theLight = GetComponent<Light>();
		theLight.intensity = intensity;
	}
	public void SetSunColor(string _newColor)
	{
		color = _newColor;
		Light theLight = GetComponent<Light>();
		theLight.color = ISUtils.HexToColor(color);
	}
	
	public void SetSunOrientation(Vector3 _newOrientation)
	{
		// Resets the parent's rotation to identity and sets this object's world rotation to the
		// given Euler angles, so transform.parent must exist.
		transform.parent.rotation = Quaternion.Euler(Vector3.zero);
		transform.rotation = Quaternion.Euler(_newOrientation);
	}
}
