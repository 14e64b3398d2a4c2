/*
 * Slides a sale panel m_width to the left of its resting x and back, recording the resting x on
 * first use. setItem wires the shop widget's buy action to onBuy, which asks the controller to buy
 * the item and marks it equipped on success. The close button reports a manual close so the
 * controller can count it.
 */
using UnityEngine;
using ISL.Universe;
using SA.Services;
using UnityEngine.UI;

public class YRSaleView : YRCanvasViewInterface
{
	/* PUBLIC FIELDS */
	public Text m_title;
	
	public RectTransform m_transform;
	public YRShopListItem m_shopItem;
	
	public float m_width = 400.0f;
	public float m_tweenDuration = 0.2f;

	protected YRSaleController __ctrl = null;
	protected bool __isOpen = false;
	
	protected float __originClosedPosition = -1.0f;

	/* PUBLIC METHODS */
	public YRSaleView () : base () { }

	protected void initOrigin ()
	{
		// A value of -1 means not yet recorded, so the x is captured before any tween moves the
		// panel.
		if (__originClosedPosition == -1.0f) {
			Vector3 localPosition = m_transform.localPosition;
			__originClosedPosition = localPosition.x;
		}
	}

	public override void init (YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRSaleController;
	}

	public void onBtnClose ()
	{
		__ctrl.close (true);
	}

	public bool isOpen ()
	{
		return __isOpen;
	}

	public void open ()
	{
		initOrigin ();
		__isOpen = true;
		
		Vector3 pos = m_transform.localPosition;
		pos.x = __originClosedPosition - m_width;
		Go.to (m_transform, m_tweenDuration, new GoTweenConfig ().localPosition (pos));
	}

	public void setTitle (string _trCode)
	{
		m_title.text = Localization.Localize (_trCode);
	}

	public void setItem (ISShopItem _item, ISPermissionItem _unlockInfos) {
		// The widget is set to buy-only with onBuy as its action before it receives the item and
		// its unlock data.
		m_shopItem.initBuyOnly (onBuy);
		m_shopItem.setItem (_item, _unlockInfos, false);
	}

	protected void autoClose ()
	{
		if (__isOpen) {
			close ();
		}
	}
	
	public void close ()
	{
		initOrigin ();
		__isOpen = false;
		
		Vector3 pos = m_transform.localPosition;
		pos.x = __originClosedPosition;
		Go.to (m_transform, m_tweenDuration, new GoTweenConfig ().localPosition (pos));
	}

	public void onBuy (string _item)
	{
		bool buy = __ctrl.onBuy (_item);
		if (buy) {
			// Only a successful buy, as reported by the controller, switches the widget to
			// equipped.
			m_shopItem.setEquipped (true, true);
		}
	}
}
