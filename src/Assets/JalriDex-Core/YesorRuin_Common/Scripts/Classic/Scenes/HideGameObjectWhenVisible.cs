/*
 * Keeps target hidden while this component is enabled, reshowing it when disabled.
 */
using UnityEngine;

public class HideGameObjectWhenVisible : MonoBehaviour
{
	public GameObject target ;

	void OnEnable()
	{
		target.SetActive(false) ;
	}

	void OnDisable()
	{
		target.SetActive(true) ;
	}
}
