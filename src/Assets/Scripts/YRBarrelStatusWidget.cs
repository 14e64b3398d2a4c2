/*
 * Shows the state of a barrel ride. updateBarrel refreshes three things: a length label colored by
 * the score manager's long and super-long thresholds, a cursor that glides to a position derived
 * from distance, and the deep, super-deep and claim progress bars. init must supply the score
 * manager before any update or showBarrelOver call, because both read it. showBarrelOver hides the
 * cursor, shows the last barrel's points or a failure text, then starts the inherited hiding
 * process.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBarrelStatusWidget : YRTweenWidget
{
	public Text				m_length;
	public ISUIProgressBar	m_depthNormal;
	public ISUIProgressBar	m_depthDeep;
	public ISUIProgressBar	m_depthSuperdeep;
	public ISUIProgressBar	m_claim;
	public RectTransform	m_cursor;
	public Text				m_score;

	protected YREngineRunScore __scoreMgr;
	protected float 		__smoothTime = 0.1f;
	protected Vector2		__smoothVelocity = Vector2.zero;

	//==============================================

	public YRBarrelStatusWidget()
	{
	}

	public		void		init(YREngineRunScore _scoreMgr)
	{
		__scoreMgr = _scoreMgr;
	}

	public		void		reset(string _title = "", string _lineTitle = "")
	{
		m_score.text = _title;
	}

	public		void		updateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim, float _distance)
	{
		updateLength(_length);
		updateDepth(_distance, _progressionToDeep, _progressionToSuperDeep);
		updateClaim(_claimBonus, _progressionToClaim);
	}

	protected	void		updateLength(float _length)
	{
		Color color = Color.white;
		// Super-long is tested first, so red wins when both thresholds are reached; below both
		// thresholds the label stays white.
		if(__scoreMgr.getBarrelProgressionToSuperLong(_length) >= 1.0f)
			color = GameConfig.COLOR_RED;
		else if(__scoreMgr.getBarrelProgressionToLong(_length) >= 1.0f)
			color = GameConfig.COLOR_ORANGE;
		
		m_length.text = _length.ToString("0.00") + " sec";
		m_length.color = color;
	}
	
	protected	void		updateDepth(float _distance, float _progressionDeep, float _progressionSuperDeep)
	{
		// Bar cursor
		float nd = 0.0f;
		// Maps distance onto three equal thirds of the bar (0 to 0.5, 0.5 to 1, 1 to 1.5), each
		// worth 0.333, and clamps anything above 1.5 to 1. Example: distance 0.75 gives 0.333 +
		// 0.25 / 0.5 * 0.333, about 0.4995. A negative distance gives a negative value.
		if(_distance < 0.5f)
			nd = _distance / 0.5f * 0.333f;
		else if(_distance < 1.0f)
			nd = 0.333f + (_distance - 0.5f) / 0.5f * 0.333f;
		else if(_distance > 1.5f)
			nd = 1.0f;
		else
			nd = 0.666f + (_distance - 1.0f) / 0.5f * 0.333f;
		
		Vector2 pos = Vector2.zero;
		// A value of 0 to 1 places the cursor at x from -100 to +100, with y kept at 0.
		pos.x = -100.0f + 200.0f * nd;
		m_cursor.gameObject.SetActive(true);
		// SmoothDamp eases toward the target over about __smoothTime seconds and keeps its
		// velocity in __smoothVelocity between calls, so it has to be called every frame to
		// converge.
		m_cursor.anchoredPosition = Vector2.SmoothDamp(m_cursor.anchoredPosition, pos, ref __smoothVelocity, __smoothTime, 10000.0f, Time.deltaTime);

		// Progress bar
		m_depthDeep.setValue(_progressionDeep);
		m_depthSuperdeep.setValue(_progressionSuperDeep);
	}
	
	protected	void		updateClaim(bool _claimBonus, float _progression)
	{
		Color c = _claimBonus ? GameConfig.COLOR_BLUE : GameConfig.COLOR_ORANGE;
		m_claim.setColor(c);
		m_claim.setValue(_progression);
	}

	public		void		showBarrelOver(bool _success, float _duration = 2.0f)
	{
		m_cursor.gameObject.SetActive(false);
		
		if(_success)
		{
			m_score.text = __scoreMgr.getLastBarrelTotalPts().ToString();
		}
		else
		{
			// reset only uses its first argument, so the failure text replaces the score text.
			reset("Too deep!", "0");
		}

		// Hide the widget
		startHidingProcess(_duration);
	}
}
