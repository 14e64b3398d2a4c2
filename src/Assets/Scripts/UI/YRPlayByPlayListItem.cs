/*
 * Fills one play-by-play row from a recorded run action: the time, a localized title, the points,
 * an icon chosen by action kind and trick timing, and a description built from localized templates
 * keyed by the type and the action's P1 to P3 fields. A trick the user has not unlocked shows a
 * warning button that, after confirmation, opens trick practice for that trick code.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRPlayByPlayListItem
/* > display details about a game action
/******************************************************************/
public class YRPlayByPlayListItem : YRListItem
{
	/***** PUBLIC PROPERTIES ******/
	public Text m_ts;
	public Text m_title;
	public Text m_points;
	public Text m_description;
    // icons
	public GameObject m_iconBarrel;
	public GameObject m_iconTrickAmazing;
	public GameObject m_iconTrickGood;
	public GameObject m_iconTrickBad;
    //
	public GameObject m_btnWarning;
	
	protected string __trickCode;
	
	/***** FUNCTIONS ******/
	public void setAction( YREngineRunPlayByPlayAction _action )
	{
		// Timestamp with one decimal and a trailing apostrophe, so 12.34 becomes 12.3'.
		m_ts.text = _action.getTimestamp().ToString( "0.0" )+"'";
		
		int _type = _action.getType();
		m_title.text = Localization.Localize( "popup_playbyplay_action_title_"+_type );
		
		int _score = _action.getScore();
		// Zero or negative scores show no points text.
		if( _score > 0 )
		{ m_points.text = "+"+_score; }
		else
		{ m_points.text = string.Empty; }
		
		
		string _p1 = _action.getP1();
		string _p2 = _action.getP2();
		string _p3 = _action.getP3();
		
		m_iconBarrel.SetActive( _type == YREngineRunPlayByPlayAction.ACTION_BARREL );
		// For tricks, P2 holds the timing value; a P2 that cannot be parsed reads as 0.
		m_iconTrickAmazing.SetActive( _type == YREngineRunPlayByPlayAction.ACTION_TRICK && ISString.ParseInt( _p2, 0 ) == YRTimingCalculator.TIMING_AMAZING );
		m_iconTrickGood.SetActive( _type == YREngineRunPlayByPlayAction.ACTION_TRICK && ISString.ParseInt( _p2, 0 ) == YRTimingCalculator.TIMING_GOOD );
		m_iconTrickBad.SetActive( _type == YREngineRunPlayByPlayAction.ACTION_TRICK && ISString.ParseInt( _p2, 0 ) == YRTimingCalculator.TIMING_BAD );
		
		// This stays true for every type except tricks, so the warning only appears for locked
		// tricks.
		bool _trickUnlocked = true;
		__trickCode = string.Empty;
		string _content = string.Empty;
		switch( _type )
		{
			case YREngineRunPlayByPlayAction.ACTION_INIT:
				_content = Localization.Localize( "popup_playbyplay_action_description_"+_type );
			break;
			case YREngineRunPlayByPlayAction.ACTION_WAVE:
				// Wave descriptions are looked up by type, P1 and P2 together.
				_content = Localization.Localize( "popup_playbyplay_action_description_"+_type+"_"+_p1+"_"+_p2 );
			break;
			case YREngineRunPlayByPlayAction.ACTION_BARREL:
				string _depthString = string.Empty;
				// For barrels, P2 is the depth: 3 and 2 get a label, and any other value gets
				// none.
				int _depth = ISString.ParseInt( _p2, 0 );
				if( _depth == 3 ) 
				{ _depthString = Localization.Localize( "common_var_barreldepth_super_deep" ); }
				else if( _depth == 2 ) 
				{ _depthString = Localization.Localize( "common_var_barreldepth_deep" ); }
				// The template is chosen by P3; %l is replaced by P1 and %d by the lowercased
				// depth label.
				_content = Localization.Localize( "popup_playbyplay_action_description_"+_type+"_"+_p3 );
				_content = _content.Replace( "%l", _p1 );
				_content = _content.Replace( "%d", _depthString.ToLower() );
			break;
			case YREngineRunPlayByPlayAction.ACTION_TRICK:
				string _name = YRJourneyApp.Instance.getTrickName(_p1);
				string _timingString = string.Empty;
				int _timing = ISString.ParseInt( _p2, 0 );
				if( _timing == YRTimingCalculator.TIMING_AMAZING ) 
				{ _timingString = Localization.Localize( "common_var_timing_amazing" ); }
				else if( _timing == YRTimingCalculator.TIMING_GOOD ) 
				{ _timingString = Localization.Localize( "common_var_timing_good" ); }
				else if( _timing == YRTimingCalculator.TIMING_BAD ) 
				{ _timingString = Localization.Localize( "common_var_timing_bad" ); }
				// Tricks follow the same pattern: %n gets the trick name looked up from P1, and %t
				// gets the lowercased timing label.
				_content = Localization.Localize( "popup_playbyplay_action_description_"+_type+"_"+_p3 );
				_content = _content.Replace( "%n", _name );
				_content = _content.Replace( "%t", _timingString.ToLower() );
				
                _trickUnlocked = YRJourneyApp.Instance.isTrickUnlocked( _p1 );
				// Kept so that the warning flow can open practice for this trick.
				__trickCode = _p1;
			break;
			case YREngineRunPlayByPlayAction.ACTION_ROLLCOMBO:
				_content = Localization.Localize( "popup_playbyplay_action_description_"+_type+"_"+_p1 );
			break;
		}
		
		// Action types not handled by the switch get an empty description.
		m_description.text = _content;
		m_btnWarning.SetActive( !_trickUnlocked );
	}
	
	public void onBtnWarning()
	{ YRUIController.Instance.showPopupConfirmation( "popup_playbyplay_popup_locked_trick_title", "popup_playbyplay_popup_locked_trick_content", onBtnWarning_open, null ); }	
	public void onBtnWarning_open()
	{ YRUIController.Instance.showScreen_PracticeTricks( __trickCode ); }	
}
