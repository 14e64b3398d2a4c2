using UnityEngine;

public class FramerateLocker : MonoBehaviour {

	// Wanted framerate
	public int m_FramerateTarget = 60;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = m_FramerateTarget;
	}
	
	void OnEnable()
	{
		Application.targetFrameRate = m_FramerateTarget;
	}

}
