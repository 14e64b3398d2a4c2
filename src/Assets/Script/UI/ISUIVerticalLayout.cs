/*
 * Stacks child RectTransforms downward from y 0, each one centered below the previous with
 * m_Spacing between them, and moves the whole container to scroll. __currentY is the running
 * offset: addItem places an item at minus the offset plus half its height, then advances the
 * offset by the rest of its height plus the spacing.
 */
using UnityEngine;

public class ISUIVerticalLayout : MonoBehaviour
{
	public float m_Spacing = 10f;
	public float m_ScrollAmount = 40f;

	protected float __currentY;

	public void emptyLayout( bool _updateGlobal=true )
	{
		ISUnityUtils.DestroyChildren( gameObject );

		// Resetting the offset after destroying the children makes new items start at the top
		// again.
		__currentY = 0;

		if( _updateGlobal )
		{
			Vector3 ppos = transform.localPosition;
			ppos.y = 0;
			transform.localPosition = ppos;
		}
	}

	public void addItem( RectTransform _item, bool _updateGlobal=true )
	{
		_item.transform.SetParent( transform );
		// Heights 100 then 50 with spacing 10: the first item is centered at -50 (offset then 110)
		// and the second at -135 (offset then 170).
		__currentY += _item.rect.height / 2;

		Vector3 pos = _item.transform.localPosition;
		pos.x = 0;
		pos.y = -__currentY;
		pos.z = 0;
		_item.anchoredPosition3D = pos;
		_item.transform.localScale = Vector3.one;


		__currentY += _item.rect.height / 2 + m_Spacing;

		if( _updateGlobal )
		{
			RectTransform rt = GetComponent<RectTransform>();
			if( rt != null )
			{
				// The container height becomes the offset, which includes one trailing spacing.
				rt.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, __currentY );
			}
		}
	}

	public void scrollDown()
	{
		Vector3 ppos = transform.localPosition;
		ppos.y += m_ScrollAmount;
		transform.localPosition = ppos;
	}

	public void scrollUp()
	{
		Vector3 ppos = transform.localPosition;
		ppos.y -= m_ScrollAmount;
		transform.localPosition = ppos;
	}

	public void scrollToObject( GameObject _object )
	{
		if( _object == null )
		{
			return;
		}

		RectTransform rt = _object.GetComponent<RectTransform>();
		if( rt == null )
		{
			return;
		}

		Vector3 ppos = transform.localPosition;
		// Moves the container so the object's top edge lands at y 0 of the container's parent: a
		// center of -135 with height 50 gives container y 110.
		ppos.y = 0 - _object.transform.localPosition.y - rt.sizeDelta.y / 2;
		transform.localPosition = ppos;
	}
}
