/*
 * Holds the game's named UI colors as a ScriptableObject asset. The static Instance property loads
 * the "CustomColorSet" resource on first access and caches it in a static field, so every later
 * caller shares that same object. If no such asset loads, a set filled entirely with magenta is
 * used instead. The constructors give three ways to fill the fields: white and basic defaults, one
 * color everywhere, or a field-by-field copy of another set.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ColorSet : ScriptableObject
 {
	/// <summary>
	/// Stays null until the first Instance access, then holds the shared set.
	/// </summary>
	protected static ColorSet instance = null;

	public Color SelectedRegionColor;
	public Color UnlockedRegionColor;
	public Color LockedRegionColor;
	public Color HoverColor;
	
	public Color UnlockedSpotColor;
	public Color LatestSpotColor;

	public Color LockedRegionPinTextColor;
	public Color UnlockedRegionPinTextColor;

	public Color SelectedHelpCursor;
	public Color HelpCursor;
    
    public Color YRGreen;
    public Color YROrange;
    public Color YRRed;
    public Color YRBlue;
    public Color YRGrey;

    public Color ChallengeInProgress;
    public Color ChallengeSucceeded;
    public Color ChallengeFailed;
	
	public Color ShopItemTitle;
	public Color ShopItemTitleSelected;
	public Color ShopLogo;
	public Color ShopLogoSelected;
	
	public ColorSet()
	{
		SelectedRegionColor = Color.white;
		UnlockedRegionColor = Color.white;
		LockedRegionColor = Color.white;
		HoverColor = Color.white;
        UnlockedSpotColor = Color.white;
        LatestSpotColor = Color.white;
        LockedRegionPinTextColor = Color.white;
        UnlockedRegionPinTextColor = Color.white;
		ChallengeInProgress = Color.white;
		ChallengeSucceeded = Color.white;
		ChallengeFailed = Color.white;
		SelectedHelpCursor = Color.white;
		HelpCursor = Color.white;
		YRBlue = Color.blue;
		YRGreen = Color.green;
		YROrange = Color.red;
		YRGrey = Color.grey;
	}

	/// <summary>
	/// Every field this constructor lists gets the same color, so a set built with magenta makes
	/// all those UI elements one uniform color.
	/// </summary>
	public ColorSet(Color c)
	{
		SelectedRegionColor = c;
		UnlockedRegionColor = c;
		LockedRegionColor = c;
		HoverColor = c;
		UnlockedSpotColor = c;
		LatestSpotColor = c;
		LockedRegionPinTextColor = c;
		UnlockedRegionPinTextColor = c;
        ChallengeInProgress = c;
        ChallengeSucceeded = c;
        ChallengeFailed = c;
        SelectedHelpCursor = c;
        HelpCursor = c;
        YRBlue = c;
        YRGreen = c;
        YROrange = c;
        YRGrey = c;
	}

	/// <summary>
	/// Copies each listed field from cp; Color is a struct, so later changes to cp do not reach
	/// this set. cp must not be null.
	/// </summary>
	public ColorSet(ColorSet cp)
	{
		SelectedRegionColor = cp.SelectedRegionColor;
		UnlockedRegionColor = cp.UnlockedRegionColor;
		LockedRegionColor = cp.LockedRegionColor;
		HoverColor = cp.HoverColor;
		UnlockedSpotColor = cp.UnlockedSpotColor;
		LatestSpotColor = cp.LatestSpotColor;
		LockedRegionPinTextColor = cp.LockedRegionPinTextColor;
		UnlockedRegionPinTextColor = cp.UnlockedRegionPinTextColor;
        ChallengeInProgress = cp.ChallengeInProgress;
        ChallengeSucceeded = cp.ChallengeSucceeded;
        ChallengeFailed = cp.ChallengeFailed;
        SelectedHelpCursor = cp.SelectedHelpCursor;
        HelpCursor = cp.HelpCursor;
        YRBlue = cp.YRBlue;
        YRGreen = cp.YRGreen;
        YROrange = cp.YROrange;
        YRGrey = cp.YRGrey;
	}

	public static ColorSet Instance
	{
		get
        {
            // The load runs only once: the magenta fallback is never null either, so a missing
            // asset is not looked up again.
            if (instance == null)
            {
                instance = LoadColorSetFromAssets();
            }
            return instance;
        }
	}
	
	public static ColorSet LoadColorSetFromAssets()
    {
        // The result is null both when no resource of that name exists and when the asset found is
        // not a ColorSet.
        ColorSet css = Resources.Load("CustomColorSet") as ColorSet;
        if (css == null) {
			css = new ColorSet(Color.magenta);
        }
			
    	return css;
	}
	
}
