using UnityEngine ;
using System.Collections.Generic ;

//! The booster buttons of a level screen: m_Buttons[i] selects BoosterManager.Boosters[i], shown by m_Marks[i]; one booster
//! of each kind (tube, trick), a second tap unselects it. The selector of the screen shown is the Instance.
public class UIBoosterSelector : MonoBehaviour
{
	public static UIBoosterSelector Instance ;

	public SimpleButton[] m_Buttons ;
	public GameObject[] m_Marks ;

	protected List<Booster> __selected = new List<Booster>() ;

	void OnEnable ()
	{
		Instance = this ;
	}

	//! Nothing selected.
	public void InitializeBoosterSelector ()
	{
		for (int i = 0 ; i < m_Buttons.Length ; i++)
		{
			Booster booster = BoosterManager.Boosters[i] ;
			m_Buttons[i].setCallback(() => select(booster)) ;
		}
		__selected.Clear() ;
		updateSelection() ;
	}

	protected void select (Booster _booster)
	{
		bool wasSelected = __selected.Contains(_booster) ;
		__selected.RemoveAll(b => b.IsTube() == _booster.IsTube()) ;
		if (!wasSelected)
			__selected.Add(_booster) ;
		updateSelection() ;
	}

	protected void updateSelection ()
	{
		for (int i = 0 ; i < m_Marks.Length ; i++)
			m_Marks[i].SetActive(__selected.Contains(BoosterManager.Boosters[i])) ;
		UpdateGameManagerSelectedBoosterList() ;
	}

	//! The selection becomes the one that the next run buys.
	public void UpdateGameManagerSelectedBoosterList ()
	{
		BoosterManager.CurrentlySelectedBoosters = new List<Booster>(__selected) ;
	}
}
