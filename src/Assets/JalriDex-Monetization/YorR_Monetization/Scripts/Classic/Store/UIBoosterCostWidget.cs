using UnityEngine ;

//! The price of the next run: a default price (the boss extra wave) plus the selected boosters'; it holds the booster selector.
public class UIBoosterCostWidget : MonoBehaviour
{
	public UIBoosterSelector m_Selector ;
	public UILabel m_Price ;

	protected int __defaultPrice = 0 ;

	public void init ()
	{
		m_Selector.InitializeBoosterSelector() ;
	}

	public void setDefaultPrice (int _price)
	{
		__defaultPrice = _price ;
	}

	void Update ()
	{
		m_Price.text = (__defaultPrice + BoosterManager.GetBoosterSelectionTotalPrice()).ToString() ;
	}
}
