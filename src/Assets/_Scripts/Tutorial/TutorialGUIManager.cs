/*
 * Shows tutorial messages and OK buttons in one of two mirrored panels, left or right, found by
 * child path in Start and hidden at first. The static Instance is set in Awake, so other scripts
 * can reach it once this object is awake. ShowMessage and ShowOKButton share a remembered side,
 * and switching sides hides what the other side showed before the new side is enabled.
 */
using UnityEngine;

public class TutorialGUIManager : MonoBehaviour {

	public static TutorialGUIManager Instance;

	public UILocalize MessageLocalizeRight;
	public UILocalize MessageLocalizeLeft;
	public GameObject OKButtonRight;
	public GameObject OKButtonLeft;
	public GameObject PanelRight;
	public GameObject PanelLeft;

	public Camera m_camera;

	private bool m_LastStepOnTheLeft;
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{	
		// Get the game object with the associated GUI 
		MessageLocalizeRight = transform.Find("TOP RIGHT/Label - Text").GetComponent<UILocalize>();
		if(MessageLocalizeRight == null)
		{
			Debug.LogError("[TutorialGUIManager] Error getting UILocalize component");
		}

		// Get the game object with the associated GUI 
		MessageLocalizeLeft = transform.Find("TOP LEFT/Label - Text").GetComponent<UILocalize>();
		if(MessageLocalizeLeft == null)
		{
			Debug.LogError("[TutorialGUIManager] Error getting UILocalize component");
		}
		
		// Get the associated game object for the button "OK"
		OKButtonRight = transform.Find("TOP RIGHT/Button - OK").gameObject;
		if(OKButtonRight == null)
		{
			Debug.LogError("[TutorialGUIManager] Error Getting OK Button gameobject");
		}
		
		// Get the associated game object for the button "OK"
		OKButtonLeft = transform.Find("TOP LEFT/Button - OK").gameObject;
		if(OKButtonLeft == null)
		{
			Debug.LogError("[TutorialGUIManager] Error Getting OK Button gameobject");
		}
		
		PanelRight = transform.Find("TOP RIGHT").gameObject;
		PanelLeft = transform.Find("TOP LEFT").gameObject;
		
		PanelLeft.SetActive(false);
		PanelRight.SetActive(false);
	}
	
	public void ShowMessage(string key, bool onTheLeft = false)
	{
		// Example: with a message shown on the right, ShowMessage(key, true) hides both panels
		// before enabling the left one, so only one panel stays visible.
		if(m_LastStepOnTheLeft != onTheLeft)
		{
			HideMessage();
		}
		
		m_LastStepOnTheLeft = onTheLeft;
		
		if (onTheLeft)
		{
			PanelLeft.SetActive(true);
		}
		else
		{
			PanelRight.SetActive(true);
		}

		// Set the Localize component to the desired tutorial message
		MessageLocalizeRight.key = key;
		MessageLocalizeRight.Localize();

		MessageLocalizeLeft.key = key;
		MessageLocalizeLeft.Localize();

		m_camera.enabled = false;
		m_camera.enabled = true;
	}
	
	public void HideMessage()
	{
		PanelLeft.SetActive(false);
		PanelRight.SetActive(false);
	}
	
	public void ShowOKButton()
	{
		// The parameterless overload always uses the right side.
		ShowOKButton(false);
	}
	
	public void ShowOKButton(bool onTheLeft)
	{
		// This shares the remembered side with ShowMessage, so an OK button request for one side
		// also changes what the next message call compares against.
		if(m_LastStepOnTheLeft != onTheLeft)
		{
			HideOKButton();
		}
		
		m_LastStepOnTheLeft = onTheLeft;
		
		if (onTheLeft)
		{
			OKButtonLeft.SetActive(true);
		}
		else
		{
			OKButtonRight.SetActive(true);
		}
	}
	
	public void HideOKButton()
	{
		OKButtonRight.SetActive(false);
		OKButtonLeft.SetActive(false);
	}
	
}
