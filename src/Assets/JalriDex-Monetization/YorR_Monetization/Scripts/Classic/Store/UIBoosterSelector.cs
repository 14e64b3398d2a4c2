using UnityEngine ;
using System.Collections.Generic ;

//! The boosters of a level screen: a tap on the tube (trick) button selects the next tube (trick) booster of
//! BoosterManager.Boosters, then none again. The selector of the screen shown is the Instance.
public class UIBoosterSelector : MonoBehaviour
{
	public static UIBoosterSelector Instance ;

	public SimpleButton m_Tube ;
	public SimpleButton m_Trick ;
	public UILabel m_TubeName ;
	public UILabel m_TrickName ;

	protected Booster __tube ;
	protected Booster __trick ;

	void OnEnable ()
	{
		Instance = this ;
	}

	//! Nothing selected.
	public void InitializeBoosterSelector ()
	{
		m_Tube.setCallback(() => { __tube = next(__tube, true) ; updateSelection() ; }) ;
		m_Trick.setCallback(() => { __trick = next(__trick, false) ; updateSelection() ; }) ;
		__tube = null ;
		__trick = null ;
		updateSelection() ;
	}

	protected Booster next (Booster _current, bool _tube)
	{
		List<Booster> kind = BoosterManager.Boosters.FindAll(b => b.IsTube() == _tube) ;
		int i = kind.IndexOf(_current) + 1 ;
		return i < kind.Count ? kind[i] : null ;
	}

	protected void updateSelection ()
	{
		m_TubeName.text = __tube != null ? Localization.Localize(__tube.BoosterId) : "" ;
		m_TrickName.text = __trick != null ? Localization.Localize(__trick.BoosterId) : "" ;
		UpdateGameManagerSelectedBoosterList() ;
	}

	//! The selection becomes the one that the next run buys.
	public void UpdateGameManagerSelectedBoosterList ()
	{
		BoosterManager.CurrentlySelectedBoosters = new List<Booster>() ;
		if (__tube != null)
			BoosterManager.CurrentlySelectedBoosters.Add(__tube) ;
		if (__trick != null)
			BoosterManager.CurrentlySelectedBoosters.Add(__trick) ;
	}
}
