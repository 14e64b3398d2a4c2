/*
 * Fills a sliding sale popup with one shop item and picks its title from the item's special state.
 * onBuy buys the item through the app and then equips it. Manual closes are counted, and once
 * NB_CLOSES_MAX is reached open returns early.
 */
using UnityEngine;
using ISL.Universe;

public class YRSaleController : YRCanvasControllerInterface
{
	/* PROTECTED FIELDS */
	protected const int NB_CLOSES_MAX = 2;
	protected int __nbCloses = 0;

	/* PUBLIC METHODS */
	public YRSaleController (YRJourneyApp _app, YRUIController _uiCtrl) : base (_app, _uiCtrl) {}

	protected YRSaleView getView () { return __view as YRSaleView; }
	
	public override void show ()
	{
		__view.showScreen ();
	}

	public void open (ISShopItem _item, ISPermissionItem _unlockInfos)
	{
		if (__nbCloses == NB_CLOSES_MAX)
			return;
		
		getView ().setItem (_item, _unlockInfos);
		
		// Set title
		int special = _unlockInfos.getSpecial (GameConfig.Now ());
		string code = "shop_promo_txt_sale";
		// Special values 1 and 4 pick the new title, and 2 and 5 pick the ends-today title. Any
		// other value, such as 0 or 3, keeps the sale title.
		if (special == 1 || special == 4) {
			code = "shop_promo_txt_new";
		} else if (special == 2 || special == 5) {
			code = "shop_promo_txt_endstoday";
		}
		getView ().setTitle (code);

		// Open popup
		show ();
		getView ().open ();
	}
	
	public void close (bool _manualClose = false)
	{
		getView ().close ();

		if (_manualClose) {
			__nbCloses ++;
		}
	}

	public bool onBuy (string _item)
	{
		__uiCtrl.sound_menu_selection2 ();
		
		int res = __app.buyShopItem (_item);
		// A zero result counts as success, and the view marks the item equipped only when true
		// comes back.
		if (res == 0) {
			__app.equipShopItem (_item);
			return true;
		}

		return false;
	}
}
