/*
 * Fills its label with a product's price from the Android in-app purchase inventory.
 */
using UnityEngine;

public class YRCPackPriceTag : MonoBehaviour 
{		
	public string  ProductId;
		
	private UILabel m_Text;
		
	void Awake()
	{
		m_Text =  this.transform.GetComponent<UILabel>();
		if(m_Text == null)
			Debug.LogError("[YRCPackPriceTag] Can't retrieve UILabel");
	}

	void Start()
	{
		// Checks at once and then every 3 seconds until the inventory has loaded; the first
		// successful update cancels further checks.
		InvokeRepeating("UpdatePriceToDisplay", 0f, 3f) ;
	}
		
	void UpdatePriceToDisplay() 
	{
		if(AndroidInAppPurchaseManager.instance.IsInventoryLoaded) 
		{
			m_Text.text = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(ProductId).price;
			CancelInvoke("UpdatePriceToDisplay");
		}
	}
}
