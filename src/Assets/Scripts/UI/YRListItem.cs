/*
 * Base row for vertical lists that stores its position and uses it to toggle an alternating
 * background; show and hide switch the whole row on or off.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRListItem
/* > basic item for vertical list
/******************************************************************/
public class YRListItem : MonoBehaviour 
{
	/***** PUBLIC PROPERTIES ******/
	public int m_indexInList;
	public GameObject m_bgOdd;
	
	/***** PUBLIC FUNCTIONS ******/
	public void Awake()
	{ setIndexInList( m_indexInList ); }
	
	public void setIndexInList( int _index )
	{ 
		m_indexInList = _index; 
		// The background shows when ISUtils.IsOdd is false for the index, which gives striped
		// rows.
		if( m_bgOdd != null )
		{ m_bgOdd.SetActive( !ISUtils.IsOdd( m_indexInList ) ); }
	}
	
	public void show(){ gameObject.SetActive( true ); }
	public void hide(){ gameObject.SetActive( false ); }
}
