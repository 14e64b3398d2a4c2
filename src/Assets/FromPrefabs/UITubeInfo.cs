/*
 * Shows live feedback for a barrel (tube) ride: fill bars and labels for the length, depth and
 * claim bonuses. It then shows a points summary or a failure message before resetting and hiding
 * after a delay. init must supply the score manager before updateBarrel or
 * displaySuccessScoreAndHide is called, because both read from it. Setup restores the empty state
 * and is reused by HideImmediatly.
 */
using UnityEngine;

public class UITubeInfo : MonoBehaviour
{
    protected YREngineRunScore __scoreMgr;

    public GameObject tubeinfo;
	// Length
    [Header("Length")]
	public UISprite longSprite;
	public UISprite superLongSprite;
	public UILabel timeBonusLbl;

	// Depth
    [Header("Depth")]
	public UISprite deepSprite;
	public UISprite superDeepSprite;
	public UILabel depthBonusLbl;

	// Claim
    [Header("Claim")]
	public UISprite claimSprite;
	public UILabel claimBonusLbl;

	// Score
    [Header("Score")]
	public UILabel ScoreLbl;

    public void Awake()
    {
        Setup();
    }

    public void Setup()
    {
        longSprite.fillAmount = 0.0f;
        superLongSprite.fillAmount = 0.0f;
        timeBonusLbl.text = "Duration";

        deepSprite.fillAmount = 0.0f;
        superDeepSprite.fillAmount = 0.0f;
        depthBonusLbl.text = "Depth";

        claimSprite.fillAmount = 0.0f;
        claimBonusLbl.text = "Claim";

        ScoreLbl.text = string.Empty;

        Hide();
    }

	public void init(YREngineRunScore _scoreMgr)
	{
		__scoreMgr = _scoreMgr;
	}

	public void Show(){
        // Cancels every pending Invoke on this component, including a HideImmediatly still queued
        // from the previous ride's summary, so a new ride isn't hidden partway.
        CancelInvoke();

        tubeinfo.SetActive (true);
		timeBonusLbl.color = Color.white;
		depthBonusLbl.color = Color.white;
		claimBonusLbl.color = Color.white;
		ScoreLbl.color = Color.white;
	}

	public void updateBarrel(float _length, int _depthBonus, bool _claimBonus,
	                     float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
		updateLength (_length);
		updateDepth(_depthBonus, _progressionToDeep, _progressionToSuperDeep);
		updateClaim (_claimBonus, _progressionToClaim);
	}

	protected void updateLength(float _length)
	{
		// The score manager turns seconds ridden into progress toward each threshold. Reaching 1
		// turns the label orange, and reaching 1 for super long turns it red; the red check runs
		// last, so red wins.
		float __progressLong = __scoreMgr.getBarrelProgressionToLong(_length);
		float __progressSuperLong = __scoreMgr.getBarrelProgressionToSuperLong(_length);

		// Uses two decimals, so 3.5 seconds shows as "3.50 sec".
		timeBonusLbl.text = _length.ToString("0.00") +" sec";

		longSprite.fillAmount = __progressLong;
		if (__progressLong >= 1.0f)
		{
            timeBonusLbl.color = ColorSet.Instance.YROrange;
		}

		superLongSprite.fillAmount = __progressSuperLong;
		if (__progressSuperLong >= 1.0f)
		{
            timeBonusLbl.color = ColorSet.Instance.YRRed;
		}
	}

	protected void updateDepth(int _depthBonus, float _progressionDeep, float _progressionSuperDeep)
	{
		string __depthText = " - ";

		deepSprite.fillAmount = _progressionDeep;
		// Depth bonus code 2 means deep and 3 means super deep. Any other code keeps the " - "
		// placeholder and leaves the colour unchanged.
		if (_depthBonus == 2)
		{
            depthBonusLbl.color = ColorSet.Instance.YROrange;
			__depthText = "Deep";
		}

		superDeepSprite.fillAmount = _progressionSuperDeep;
		if(_depthBonus == 3)
		{
            depthBonusLbl.color = ColorSet.Instance.YRRed;
			__depthText = "Super Deep";
		}

		depthBonusLbl.text = __depthText;
	}

	protected void updateClaim(bool _claimBonus, float _progression)
	{
		string __claimText = " - ";

		claimSprite.fillAmount = _progression;
		if (_claimBonus)
		{
            claimBonusLbl.color = ColorSet.Instance.YROrange;
			__claimText = "Claim";
		}

		claimBonusLbl.text = __claimText;
	}

	public void displaySuccessScoreAndHide(float _time = 2.0f)
	{
        string __lengthBonus = string.Empty;
		int __lengthBonusPts = __scoreMgr.getLastBarrelLengthBonusPts();
		// The bonus suffix is appended only when it is positive. For example, 120 length points
		// and 30 bonus points show as "120 +30".
		if (__lengthBonusPts > 0)
		{
            __lengthBonus = " +" + __lengthBonusPts.ToString();
		}

		timeBonusLbl.text = __scoreMgr.getLastBarrelLengthPts().ToString() + __lengthBonus;
		depthBonusLbl.text = __scoreMgr.getLastBarrelDepthBonusPts().ToString();
		claimBonusLbl.text = __scoreMgr.getLastBarrelClaimBonusPts().ToString();
		ScoreLbl.text = __scoreMgr.getLastBarrelTotalPts().ToString();

		ScoreLbl.color = Color.white;

		// After _time seconds the panel is reset and hidden, unless Show cancels the invoke first.
		Invoke ("HideImmediatly", _time);
	}

	public void displayFailScoreAndHide(float _time = 2.0f)
	{
		longSprite.fillAmount = 0.0f;
		superLongSprite.fillAmount = 0.0f;
		timeBonusLbl.text = "0";
	    timeBonusLbl.color = Color.white;

		deepSprite.fillAmount = 0.0f;
		superDeepSprite.fillAmount = 0.0f;
		depthBonusLbl.text = "0";
        depthBonusLbl.color = Color.white;

		claimSprite.fillAmount = 0.0f;
		claimBonusLbl.text = "0";
        claimBonusLbl.color = Color.white;

		ScoreLbl.text = "Too Deep!";
		ScoreLbl.color = Color.white;

		Invoke ("HideImmediatly", _time);
	}

	public void HideImmediatly(){

        // Restores the default texts and empty bars before hiding, ready for the next ride.
        Setup();
        Hide();
	}

	public void Hide(){
		tubeinfo.SetActive (false);
	}

}
