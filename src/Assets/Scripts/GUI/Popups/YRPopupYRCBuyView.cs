/*
 * Holds the payment selector and the buy buttons of the purchase popup. The controller fills the
 * buttons by position and sets whether the payment selector shows. Button clicks and closing are
 * passed back to the controller when one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRPopupYRCBuyView : YRPopupViewInterface {
	public YRPaymentSelector m_payment;
	public List<YRBtnBuyYRC> m_btns;

	protected YRPopupYRCBuyController __ctrl;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupYRCBuyView() : base() {
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPopupYRCBuyController;
	}

	//---------------------------------------------------------------
	// PUBLIC METHODS
	//---------------------------------------------------------------
	public void initPaymentSelected(bool _show, string _paymentToSelect)
	{
		m_payment.gameObject.SetActive (_show);
		if (_show) {
			m_payment.setSelectedMethod (_paymentToSelect);
		}
	}

	/// <summary>
	/// Visibility decides the result: a hidden selector gives an empty string, so its old selection
	/// is ignored.
	/// </summary>
	public string getSelectedPaymentMethod() {
		if (m_payment.gameObject.activeSelf) {
			return m_payment.getSelectedMethod ();
		} else {
			return string.Empty;
		}
	}

	public void setPackagePricing(int _index, ISIAPPackage _package, string _realPrice) {
		// Indexes past the last button are ignored, so packages beyond the button count are not
		// shown.
		if (_index < m_btns.Count) {
			m_btns [_index].setPricing (_package, _realPrice, onBuyPackage);
		}
	}

	public void hidePackagePricing(int _index) {
		if (_index < m_btns.Count) {
			m_btns [_index].hide ();
		}
	}

	/// <summary>
	/// Given to each button as its click handler; it does nothing until init has linked a
	/// controller.
	/// </summary>
	public void onBuyPackage(ISIAPPackage _package) {
		if (__ctrl != null) {
			__ctrl.onBuy (_package);
		}
	}

	public override void onClose() {
		if (__ctrl != null) {
			__ctrl.onClose ();
		}
	}
}
