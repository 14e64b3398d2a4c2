/*
 * Drives a purchase button whose child objects Active, Inactive and Selected stand for its states,
 * with LockButton, UnlockButton and SelectButton each showing exactly one of them. Every started
 * instance adds itself to a shared static list, so a click can lock all pack buttons at once and
 * then mark only the clicked one as selected while the purchase request runs. The shared
 * WaitingForUser flag makes further clicks do nothing until UnlockYRDPackButtons clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SB_BuyYRDPack : SimpleButton
{	
	//The product id is used to ask the transaction.
	public string ProductId;
	
	private GameObject m_ActiveButton;
	private GameObject m_InactiveButton;
	private GameObject m_SelectedButton;

	public static List< SB_BuyYRDPack > YRDPackButtons = new List< SB_BuyYRDPack >();

	public static bool WaitingForUser = false;

	void Start ()
	{
		m_ActiveButton = transform.Find("Active").gameObject;
		m_InactiveButton = transform.Find("Inactive").gameObject;
		m_SelectedButton = transform.Find("Selected").gameObject;
		
		DisplayYRCNumberFromSoomla();

		YRDPackButtons.Add(this);

		UnlockButton();

	}

	protected override void Action()
	{		
		// Ignoring clicks while the flag is set keeps a second purchase from starting before the
		// first one resolves.
		if(WaitingForUser)
			return;

		// Locking must come before SelectButton, because locking switches every registered button,
		// this one included, to Inactive; selecting afterwards leaves only this button showing
		// Selected.
		LockYRDPackButtons();

		SelectButton();

		AnalyticsManager.Instance.NavMoreYRCItemClicked(ProductId);

		IAPManager.Instance.TryRealPurchase(ProductId);


	}

	public void LockButton()
	{		
		m_InactiveButton.SetActive(true);
		m_ActiveButton.SetActive(false);
		m_SelectedButton.SetActive(false);
	}
	
	public void UnlockButton()
	{
		m_InactiveButton.SetActive(false);
		m_ActiveButton.SetActive(true);
		m_SelectedButton.SetActive(false);
	}

	public void SelectButton()
	{		
		m_InactiveButton.SetActive(false);
		m_ActiveButton.SetActive(false);
		m_SelectedButton.SetActive(true);
	}

	public static void LockYRDPackButtons()
	{
		UIController.Instance.ShowLoadingIcon();
		WaitingForUser = true;
		foreach (SB_BuyYRDPack butt in YRDPackButtons) 
		{
			butt.LockButton();		
		}
	}

	public static void UnlockYRDPackButtons()
	{
		UIController.Instance.HideLoadingIcon();
		WaitingForUser = false;
		foreach (SB_BuyYRDPack butt in YRDPackButtons) 
		{
			butt.UnlockButton();		
		}
	}


	/// <summary>
	/// Displays the YRC number from soomla.
	/// </summary>
	public void DisplayYRCNumberFromSoomla()
	{
		// Get the value from the soomla IAP reward from product id in param
		int rewardValue = GameConfig.IAPGetReward(ProductId);
		string finalString = rewardValue.ToString() + " YRC";
		transform.Find("Active/Label").GetComponent<UILabel>().text = finalString;
		transform.Find("Inactive/Label").GetComponent<UILabel>().text = finalString;
		transform.Find("Selected/Label").GetComponent<UILabel>().text = finalString;
	}
}
