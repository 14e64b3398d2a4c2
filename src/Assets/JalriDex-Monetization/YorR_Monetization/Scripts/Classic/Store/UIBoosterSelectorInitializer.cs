/*
 * In Start, asks the assigned selector to initialize itself, or logs an error when none is
 * assigned.
 */
using UnityEngine ;
using YorRPlayerProfile ;
using YorRClassicVersionJalriDex ;

public class UIBoosterSelectorInitializer : MonoBehaviour
{
	public UIBoosterSelector m_SelectorToBeInitialized ;

	void Start ()
	{
		if (m_SelectorToBeInitialized != null)
		{
			m_SelectorToBeInitialized.InitializeBoosterSelector() ;
		}
		else
		{
			Debug.LogError("[UIBoosterSelectorInitializer] SelectorToBeInitialized is null. Aborting initialization") ;
		}
	}
}
