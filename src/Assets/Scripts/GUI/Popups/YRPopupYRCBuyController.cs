/*
 * Prepares and shows the popup for buying packages. open first fills each buy button with one of
 * the user's packages and its store price, then decides whether a payment choice is offered. If
 * any price was missing, the popup closes and a network error is shown instead. A buy click asks
 * the view for the chosen payment method and starts the purchase through the app.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupYRCBuyController : YRPopupControllerInterface {

	/// <summary>
	/// Becomes true once a pricing pass finds every price, and stays true for later opens.
	/// </summary>
	protected bool __isInit;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupYRCBuyController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {

	}

	protected YRPopupYRCBuyView getView() {
		return __view as YRPopupYRCBuyView;
	}

	public override string getScreenName() {
		return "popup_yrc_buy";
	}

	//---------------------------------------------------------------
	// INIT
	//---------------------------------------------------------------
	protected void initPricing() {

		bool isInitOk = true;

		List<ISIAPPackage> user_packages = __app.getPackagesForUser();
		// Package i goes to button i. The first package without a price stops the loop, leaving
		// the later buttons unset.
		for (int i = 0; i < user_packages.Count; i++) {

			string pkgCode = user_packages [i].getCode ();
			string realPrice = __app.getIAPPackageRealPrice (pkgCode);
			if (!string.IsNullOrEmpty(realPrice)) {
				getView ().setPackagePricing (i, user_packages[i], realPrice);
			} else {
				Debug.LogError ("[IAP] Can't find package information for:" + pkgCode);
				isInitOk = false;
				break;
			}
		}

		if (isInitOk) {
			__isInit = true;
		}
	}

	public override void open(Dictionary<string, object> _params = null) {

		initPricing();
		initPaymentMethod();

		if (!__isInit) {
			onClose ();
			__uiCtrl.openNetworkError();
		} else {
			__view.showScreen();
		}
	}

	protected void initPaymentMethod()
	{
		bool canChange = false;
		string payment = string.Empty;
		string storeName = GameConfig.GetRealStoreName ();
		string countryCode = GameConfig.GetCountryCode ();

		// A payment choice is offered only for the "google" or "editor" store with country code
		// "br", and then "googleplay" is preselected. Otherwise the selector is hidden and the
		// method stays empty.
		if (storeName == "google" || storeName == "editor") {
			bool checkPaymentMethod = false;
			checkPaymentMethod = countryCode == "br";
			if (checkPaymentMethod) {
				// If country code check pass, update the UI
				canChange = true;
				payment = "googleplay";
			}
		}

		Debug.Log ("[YRC] Store = " + storeName + ", user country = " + countryCode + ", can change payment? " + canChange);

		// Set the displayed method
		getView ().initPaymentSelected (canChange, payment);

	}

	//---------------------------------------------------------------
	// UI
	//---------------------------------------------------------------
	public void onBuy(ISIAPPackage _package) {

		// Empty string when the selector is hidden.
		string paymentMethod = getView ().getSelectedPaymentMethod ();
		__app.launchIAPPurchase (_package, paymentMethod);
	}
}
