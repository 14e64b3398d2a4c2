/*
 * Keeps one selected store across several payment buttons. Start gives each button
 * setSelectedMethod as its callback, and each selection is stored and pushed to every button so
 * that each one can mark itself.
 */
using UnityEngine;

/******************************************************************
/* class YRPaymentSelector
/* > manage multiple payment methods
/******************************************************************/
public class YRPaymentSelector : MonoBehaviour 
{
	/***** PUBLIC PROPERTIES ******/
	public YRBtnPayment[] m_paymentBtn;
	
	/// <summary>
	/// Stays empty until a button reports a choice.
	/// </summary>
	protected string __currentStore = string.Empty;
	
	/***** FUNCTIONS ******/
	public void Start()
	{
		for( int i =0; i< m_paymentBtn.Length; i++ )
		{ m_paymentBtn[i].init( setSelectedMethod ); }
	}

	public void setSelectedMethod( string _store )
	{
		__currentStore = _store;
		for( int i =0; i< m_paymentBtn.Length; i++ )
		{ m_paymentBtn[i].setSelected( _store ); }
	}
	
	public string getSelectedMethod(){ return __currentStore; }
}
