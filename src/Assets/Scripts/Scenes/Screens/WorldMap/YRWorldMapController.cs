/*
 * Controls the world map. open rebuilds each region's status from the app's data, shows the
 * screen, picks a region to select, and starts any tutorial and special-event markers. Region
 * clicks come back through onRegionClicked: a first click selects a region, and a second click on
 * the selected one asks the UI controller to open it. During a tutorial, only highlighted regions
 * accept clicks. setView must run first, since every other method uses __view.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRWorldMapController {

    protected YRJourneyApp              __app;
    protected YRUIController            __uiCtrl;
    protected YRWorldMapView 			__view;

    /// <summary>
    /// Compared in onRegionClicked to tell a selecting click from an opening one.
    /// </summary>
    protected string                __selectedRegion = string.Empty;
    /// <summary>
    /// True until the first open finishes; only that open falls back to the user's last unlocked
    /// region.
    /// </summary>
    protected bool                  __firstTime = true;

    public  YRWorldMapController(YRJourneyApp _app, YRUIController _uiCtrl)
    {
        __app = _app;
        __uiCtrl = _uiCtrl;
    }

    public void setView(YRWorldMapView _view)
    {
        __view = _view;
		__view.Init (this);
    }

    public void     hide()
    {
        __view.hideScreen();
    }

    public void     init(Dictionary<string, ISJourneyRegion> _regionInfos)
    {
        __view.initContent(_regionInfos);
    }

    public void     updateIncognitoIcon()
    {
        bool isUserIncognito = __app.isUserIncognito();
        __view.updateIncognitoIcon(isUserIncognito);
    }

    public void     open(string _selectRegion = "")
    {
        Dictionary<string, ISJourneyRegion> regionInfos = __app.getRegions();

        __view.initContent(regionInfos);

        foreach (KeyValuePair<string, ISJourneyRegion> data in regionInfos)
        {
            // Unlock status
            int regionUnlockStatus = __app.userCanAccessRegion(data.Key);
            // Only the value -2 is treated as locked; any other result counts as unlocked.
            bool isUnlocked = (regionUnlockStatus != -2);

            // Number of levels and stars
            int nbLevelsDone = 0;
            int nbStars = 0;

            // Locked regions report zero levels and zero stars. For example, three levels with 2,
            // 0 and 3 stars give nbLevelsDone 2 and nbStars 5.
            if (isUnlocked)
            {
                List<ISJourneyLevel> levels = data.Value.getLevels();
                for (int i = 0; i < levels.Count; ++i)
                {
                    // Levels
                    int userNbStarsOnLvl = __app.getUserNbStarsAtLevel(levels[i].getId());
                    if (userNbStarsOnLvl > 0)
                    {
                        nbLevelsDone++;
                    }

                    // Stars
                    nbStars += userNbStarsOnLvl;
                }
            }

            __view.updateRegionStatus(data.Key, isUnlocked, nbLevelsDone, nbStars);
        }

        bool userIncognito = __app.isUserIncognito();

        __view.ShowScreen(userIncognito);

        // On later opens with no argument, no new selection is made, and the widgets keep their
        // previous selected state.
        if (_selectRegion == string.Empty && __firstTime)
        {
            _selectRegion = __app.getUserLastRegionUnlocked();
        }

        if (_selectRegion != string.Empty)
        {
            selectRegion(_selectRegion);
        }

        __firstTime = false;

        manageTutorial();

        // This must come after the status updates above, because updateStatus hides every region's
        // special-event marker and updateSpecial shows them again.
        updateSpecial();
    }

    /// <summary>
    /// Starts world_welcome at user level 0 and worldmap_unlock at user level 100; other levels
    /// start no sequence here.
    /// </summary>
    protected void manageTutorial()
    {
        // First time
        if (__app.getUserLevel() == 0)
        {
            TutorialManager.StartTutorialSequence("world_welcome");
        }

        // Unlock
        if (__app.getUserLevel() == 100)
        {
            TutorialManager.StartTutorialSequence("worldmap_unlock");
        }
    }

	#region SpecialEvent

    protected void updateSpecial()
    {
        // The shop badge follows isSpecialOnShopItems, while the region markers come from
        // getRegionsWithEvent, so the two can differ.
        bool isSpecialEvent = __app.isSpecialOnShopItems(null);
        List<string> regions = __app.getRegionsWithEvent();
        __view.showSpecial(regions, isSpecialEvent);        
    }

	public void			highlightRegion(string _regionCode, bool _show = true)
	{
		__view.highlightRegion (_regionCode, _show);
	}
	#endregion


    public void     selectRegion(string _region)
    {
        __selectedRegion = _region;
        __view.selectRegion(_region);
    }

    public void     onRegionClicked(string _regionCode)
    {
        bool isTutorialClick = false;

        // During a tutorial, clicks on regions that are not highlighted are dropped without a
        // sound.
        if (TutorialManager.InTutorial())
        {
            if (!__view.isRegionHighlighted(_regionCode))
            {
                return;
            }
            isTutorialClick = true;
        }

        SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);

        if (_regionCode == __selectedRegion)
        {
			// The tutorial advances only on the click that opens the region, not on the one that
			// selects it.
			if (isTutorialClick)
			{
                TutorialManager.TutorialNextStep();
			}

            __uiCtrl.clickOnRegion(__selectedRegion);
        }
        else
        {
            selectRegion(_regionCode);
        }
    }

    public void onUserAccountExit()
    {
        __uiCtrl.onUserAccountExit();
    }

    public void onUserAccountWarning()
    {
        __uiCtrl.onUserAccountWarning();
    }
}
