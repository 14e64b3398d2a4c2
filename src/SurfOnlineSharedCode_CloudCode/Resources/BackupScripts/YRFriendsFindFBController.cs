/*
 * Lists the Facebook friends returned by __app.getFriendsUsingTheApp and lets the player inspect
 * one or follow them all. The open, refresh, callback and select flow matches the friends screen,
 * with __isRefreshing blocking overlapping fetches. When the list is empty, the screen offers an
 * invite popup. onBtnFollowAll passes a list of ids to __app.followMulti and redraws the selected
 * player's panel only when that call returns true.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// YR screen controller.
/// </summary>
public class YRFriendsFindFBController : YRScreenControllerInterface
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------
	
	protected bool __isRefreshing = false;
	protected ISPlayerInfos __selectedPlayer;
	
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	protected YRFriendsFindFBView getView()
	{
		return __view as YRFriendsFindFBView;
	}
	
	public override string getScreenName()
	{
		return "friends_findfb";
	}
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public YRFriendsFindFBController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
	{
	}
	
	public override void open(Dictionary<string, object> _params = null)
	{
		show();
		
		getView().hideLoading();
		refreshList();
		
		bool showBtnInvite = !(GameConfig.IsAmazonUnderground());
		getView().showBtnInvite(showBtnInvite);
		
		__app.uiScreenOpen("friends_findfb", -1);
	}
	
	protected void refreshList()
	{
		if(__isRefreshing)
		{
			return;
		}
		__isRefreshing = true;
		
		getView().showLoading();
		getView().emptyList();
		getView().resetPlayerInfos();
		__app.getFriendsUsingTheApp(refreshList_back);
	}
	
	protected void refreshList_back(List<ISPlayerInfos> _players)
	{
		if(!isViewInit())
		{
			__isRefreshing = false;
			return;
		}
		
		getView().initList(_players);
		// Count is read with no null check, so this callback expects a non-null list.
		if(_players.Count > 0)
		{
			selectPlayer(_players[0]);
		}
		else
		{
			selectPlayer(null);
		}
		getView().hideLoading();
		__isRefreshing = false;
		
		// An empty result leads to an invite popup whose confirm button calls onBtnInvite.
		if (_players.Count == 0)
			__uiCtrl.showPopupConfirmation("social_popup_nofriends_invite_title", "social_popup_nofriends_invite_content", onBtnInvite);
			
	}
	
	protected void selectPlayer(ISPlayerInfos _player)
	{
		if(!isViewInit())
		{
			return;
		}
		
		__selectedPlayer = _player;
		
		string idSelect = string.Empty;
		if(_player != null)
		{
			idSelect = _player.getYRID();
		}
		getView().selectInList(idSelect);
		
		getView().displayPlayerInfos(__selectedPlayer);
	}
	
	//--- Events ---------------------------------------------------------------
	
	public void onBtnInvite()
	{
		__uiCtrl.openInviteFacebookFriends();
	}
	public void onPlayerClicked(ISPlayerInfos _player)
	{
		selectPlayer(_player);
	}
	
	public void onBtnFollowAll(List<string> _ids)
	{
		// Without an initialized view, no follow request is sent at all.
		if(!isViewInit())
		{
			return;
		}
		
		// The selected player's panel is redrawn only when followMulti returns true; otherwise the
		// view is left as it is.
		bool update = __app.followMulti(_ids);
		if(update)
		{
			getView().displayPlayerInfos(__selectedPlayer);
		}
	}
}
