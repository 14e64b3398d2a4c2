/*
 * Shows the player's friends in a list, keeps one of them selected and shows that friend's
 * details. open shows the screen and calls refreshList, which blocks overlapping refreshes with
 * __isRefreshing, clears the view and passes refreshList_back to __app.getFriendsProgression. The
 * callback fills the list, clears the flag and selects the first player, or none. When the list
 * comes back empty, it offers either an account-link prompt or a find-friends popup, depending on
 * Facebook linking. Clicks go through selectPlayer, which stores __selectedPlayer and updates both
 * the list highlight and the info panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// YR screen controller.
/// </summary>
public class YRFriendsController : YRScreenControllerInterface
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------
	
	protected bool __isRefreshing = false;
	
	/// <summary>
	/// Friend whose details are shown; null when the list was empty or null.
	/// </summary>
	protected ISPlayerInfos __selectedPlayer;
	
	
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	protected YRFriendsView getView()
	{
		return __view as YRFriendsView;
	}
	
	public override string getScreenName()
	{
		return "friends";
	}
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public YRFriendsController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
	{
	}
	
	public override void open(Dictionary<string, object> _params = null)
	{
		show();
		
		getView().hideLoading();
		refreshList();

		bool showBtnInvite = !(GameConfig.IsAmazonUnderground());
		getView().showBtnInvite(showBtnInvite);
		
		__app.uiScreenOpen("friends", -1);
	}
	
	protected void refreshList()
	{
		// A second call while a fetch is pending does nothing; the flag is cleared only in
		// refreshList_back.
		if(__isRefreshing)
		{
			return;
		}
		__isRefreshing = true;
		
		getView().showLoading();
		getView().emptyList();
		getView().resetPlayerInfos();
		__app.getFriendsProgression(refreshList_back);
	}
	
	protected void refreshList_back(List<ISPlayerInfos> _players)
	{
		// If isViewInit reports false, the flag is still reset, so a later open can refresh again.
		if(!isViewInit())
		{
			__isRefreshing = false;
			return;
		}
		
		getView().initList(_players);
		getView().hideLoading();
		__isRefreshing = false;
		
		ISPlayerInfos playerToSelect = null;
		// A null list is accepted here: it selects nothing, and the empty-list popups below fire
		// only for a non-null empty list.
		if(_players != null && _players.Count > 0)
		{
			playerToSelect = _players[0];
		}
		selectPlayer(playerToSelect);
		
		if((_players != null) && (_players.Count == 0))
		{	
			// An unlinked user gets a link prompt; a linked user gets a popup whose confirm button
			// runs onBtnFind.
			if(!__app.isUserLinkedToFacebook())
			{
				__uiCtrl.showLinkAccountConfirmation("social_popup_nofriends_login_title", "social_popup_nofriends_login_content", null);
			}
			else
			{
				__uiCtrl.showPopupConfirmation("social_popup_nofriends_find_title", "social_popup_nofriends_find_content", onBtnFind);
			}	
		}
		
		
	}
	
	
	//--- Events ---------------------------------------------------------------
	
	
	//------------------------------
	// BUTTON CALLBACKS
	//------------------------------
	
	public void onBtnInvite()
	{
		__uiCtrl.openInviteFacebookFriends();
	}
	
	public void onBtnFind()
	{
		// onBtnFind is public, so it checks Facebook linking itself instead of relying on the
		// popup path that calls it.
		if(!__app.isUserLinkedToFacebook())
		{
			YRUIController.Instance.showLinkAccountConfirmation("social_needfb_tofind_title", "social_needfb_tofind_content", null);
			return;
		}
		
		__uiCtrl.showScreen_FriendsFindFB();	
	}
	
	protected void selectPlayer(ISPlayerInfos _player)
	{
		if(!isViewInit())
		{
			return;
		}
		
		__selectedPlayer = _player;
		
		// Stays empty when no player is given, so selectInList still receives a string.
		string idSelect = string.Empty;
		if(_player != null)
		{
			idSelect = _player.getYRID();
		}
		getView().selectInList(idSelect);
		
		getView().displayPlayerInfos(__selectedPlayer);
	}
	
	//--- Events ------------------------------
	
	public void onPlayerClicked(ISPlayerInfos _player)
	{
		selectPlayer(_player);
	}
}
