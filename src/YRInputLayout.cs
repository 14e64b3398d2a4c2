/*
 * Base for input layouts. Show and Hide switch this component's own GameObject, which is looked up
 * lazily so both work even before Awake.
 */
using UnityEngine;

public class YRInputlayout : MonoBehaviour {

	GameObject myGameObject;
	
	public void Awake(){
		CheckMyGameObject();
	}
	
	public void Show(){
		CheckMyGameObject();
		myGameObject.SetActive(true);
	}

	public void Hide(){
		CheckMyGameObject();
		myGameObject.SetActive(false);
	}

	private void CheckMyGameObject(){
		if(myGameObject == null) myGameObject = this.gameObject;
	}
}
