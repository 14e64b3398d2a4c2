using UnityEngine;
using System;

public class AllCapsLocalize : MonoBehaviour
{
	
	private string CurrentText;
	private string AllCapsText;
	
	private UILabel Label;
	
	
	// Use this for initialization
	void Awake ()
	{
		Label = transform.GetComponent<UILabel>();
		if (Label == null)
		{
			Debug.LogError("[AllCapsLocalize] Error getting UILabel on gameobject : " + gameObject.name);
		}
			
	}
	
	void Start()
	{
		Label.text = Label.text.ToUpper();
	}
	
	// Upon localization, all text have put in caps
	void OnLocalize ()
	{
		Label.text = Label.text.ToUpper();
	}
}
