/*
 * Drives a lives-pack purchase button whose look is swapped among three child objects named
 * Active, Inactive and Selected. Each button adds itself to a shared static list in Start, so the
 * static lock and unlock methods can switch all of them at once. A press is ignored while
 * WaitingForUser is set. Otherwise every button locks, this one shows as selected, the purchase is
 * requested for packId, and the return code picks the popup before the buttons unlock again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SB_BuyLivesPack : SimpleButton
{
	public string packId;
	public int nbLives;
	
	private GameObject m_ActiveButton;
	private GameObject m_InactiveButton;
	private GameObject m_SelectedButton;

	public static List<SB_BuyLivesPack> LivesPackButtons = new List<SB_BuyLivesPack>();

	/// <summary>
	/// Shared by all instances. LockBuyLivesButtons sets it and UnlockBuyLivesButtons clears it,
	/// and while it is set Action returns at once.
	/// </summary>
	public static bool WaitingForUser = false;
	
	private void Start()
	{
		m_ActiveButton = transform.Find("Active").gameObject;
		m_InactiveButton = transform.Find("Inactive").gameObject;
		m_SelectedButton = transform.Find("Selected").gameObject;
	
		LivesPackButtons.Add(this);
		
		UnlockButton();
	}
	
	protected override void Action()
	{
		if(WaitingForUser)
			return;

		LockBuyLivesButtons();
		SelectButton();
		int returnCode = YRJourneyApp.Instance.buyLives(packId);
		// A code of 0 shows the confirmation popup and -2 shows the offer to get more currency.
		// Any other code only unlocks the buttons and shows no popup.
		if(returnCode == 0)
		{
			ShowConfirmationPopUp();
		}
		else if(returnCode == -2)
		{
			ShowCancellationPopUp(true);
		}
		else
		{
			ShowCancellationPopUp(false);
		}	
	}

	public void ShowConfirmationPopUp()
	{
		UIScreenPopup.ShowPopupInformation(
			"popup_buylives_confirmation_title",
			"popup_buylives_confirmation_content",
			"common_main_btn_ok",
			null
		);

		UnlockBuyLivesButtons();
	}
	
	/// <summary>
	/// Both popup methods end by unlocking every registered button and hiding the loading icon, so
	/// the buttons unlock on every return code.
	/// </summary>
	public void ShowCancellationPopUp(bool _showNotEnough = false)
	{
		if(_showNotEnough)
		{
			System.Action goBuyYRD = new System.Action(UIController.Instance.ShowBuyYRD);
			
			UIScreenPopup.ShowPopupConfirmation(
				"popup_buylives_needcash_title",
				"popup_buylives_needcash_content",
					
				"common_main_btn_no",
				null,
				
				"common_main_btn_yes",
				goBuyYRD
				);
		}
		
		UnlockBuyLivesButtons();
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

	public static void LockBuyLivesButtons()
	{
		UIController.Instance.ShowLoadingIcon();
		
		WaitingForUser = true;

		foreach(SB_BuyLivesPack _butt in LivesPackButtons)
		{
			_butt.LockButton();
		}
	}

	public static void UnlockBuyLivesButtons()
	{
		UIController.Instance.HideLoadingIcon();

		WaitingForUser = false;
		
		foreach(SB_BuyLivesPack _butt in LivesPackButtons)
		{
			_butt.UnlockButton();
		}
	}
}
