/*
 * Drives the region map screen. It reads a region, its per-level statuses, its event levels and
 * the user's incognito flag from the app object, and hands them to the view to draw. It then picks
 * a level for the camera to center on and starts any tutorial sequences tied to the region and
 * user level. Spot clicks come back from the view and go on to the UI controller. setView must run
 * before any call that touches the view.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * Controller for the 'Region Map' screen
 */
public class YRRegionMapController {
    /// <summary>
    /// Source of all the region, level, user and shop data read here.
    /// </summary>
    protected YRJourneyApp                              __app;
    protected YRUIController                            __uiCtrl;
    protected YRRegionMapView                           __view;
    /// <summary>
    /// Kept between calls, so open() with no region code shows the last region again.
    /// </summary>
    protected ISJourneyRegion                           __currentRegion;

    public YRRegionMapController(YRJourneyApp _app, YRUIController _uiCtrl) {
        __app = _app;
        __uiCtrl = _uiCtrl;
    }

    public void setView(YRRegionMapView _view)
    {
        __view = _view;
        // Init builds the view's spot widget pool, so this must run once before open, hide or any
        // centering call.
        __view.Init(this);
    }

    public void updateIncognitoIcon()
    {
        bool userIncognito = __app.isUserIncognito();
        __view.updateIncognitoIcon(userIncognito);
    }

	/// <summary>
	/// An empty _regionCode reuses __currentRegion and skips centering. A _levelId of 0 or less
	/// centers on the last unlocked level instead of a given level.
	/// </summary>
	public void open(string _regionCode = "", int _levelId = 0) 
    {
        if (_regionCode != string.Empty)
        {
            __currentRegion = __app.findRegion(_regionCode);
        }

        // This is null either when no region code has been given yet or when findRegion yields
        // null for the code given.
        if (__currentRegion == null)
        {
            Debug.LogError("[YRRegionMapController] can't find region '" + _regionCode + "'!");
            return;
        }

        List<int> statuses = __app.getLevelStatusForRegion(__currentRegion);
        List<int> levelsWithEvent = __app.getLevelsWithEventInRegion(__currentRegion);
        bool userIncognito = __app.isUserIncognito();
        __view.ShowScreen(__currentRegion, statuses, levelsWithEvent, userIncognito);

        // With a level id, index ends on the matching position. For a match at i = 3, the previous
        // pass set index to 2 and the increment makes it 3. Without a level id, the loop stops at
        // the first locked status (-1), and index keeps the previous position, the last unlocked
        // level. For example, statuses 2,1,-1 give index 1. No match, or no locked level, leaves
        // index at Count - 1.
        if (_regionCode != string.Empty)
        {
            int index = 0;

            for (int i = 0; i < statuses.Count; i++)
            {
                if (_levelId > 0)
                {
                    if (__currentRegion.getLevelIdAt(i) == _levelId)
                    {
                        index++;
                        break;
                    }  
                }
                else 
                { 
                    if (statuses[i] == -1) 
                        break; 
                }
                index = i;
            }

            centerViewOnLevel(index);
        }

        manageTutorial();
        updateSpecial();
	}

    protected void updateSpecial()
    {
        bool special = __app.isSpecialOnShopItems(null);
        __view.showSpecial(special);
    }

    /// <summary>
    /// Starts at most one region sequence, chosen by region code and an exact user level. For
    /// example, user level 5 in the first region starts the shop sequence. Any other level or
    /// region starts none here. The lives check below runs for every region.
    /// </summary>
    protected void manageTutorial()
    {
        string regionCode = __currentRegion.getCode();

        switch(regionCode) {
            case "r01_usa_eastcoast" :
            {
                if (__app.getUserLevel() == 0)
                {
                    TutorialManager.StartTutorialSequence("region_welcome");
                }

                if (__app.getUserLevel() == 5)
                {
                    TutorialManager.StartTutorialSequence("region_shop");
                }

                if (__app.getUserLevel() == 14)
                {
                    TutorialManager.StartTutorialSequence("region_lastspot");
                }

                if (__app.getUserLevel() == 100)
                {
                    TutorialManager.StartTutorialSequence("region_end");
                }
            }
            break;

            case "r02_caribbean":
            {
                if (__app.getUserLevel() == 100)
                {
                    TutorialManager.StartTutorialSequence("region_welcome2");
                }

                if (__app.getUserLevel() == 115)
                {
                    TutorialManager.StartTutorialSequence("region_boss");
                }
            }
            break;

            case "r03_usa_norcal":
            {
                if (__app.getUserLevel() == 200)
                {
                    TutorialManager.StartTutorialSequence("worldmap_trick");
                }
            }
            break;

            case "r05_mexico":
            {
                if (__app.getUserLevel() == 400)
                {
                    TutorialManager.StartTutorialSequence("worldmap_trick_elrollo");
                }
            }
            break;

            case "r07_peru" :
            {
                if (__app.getUserLevel() == 600)
                {
                    TutorialManager.StartTutorialSequence("worldmap_trick_airreverse");
                }
            }
            break;

            case "r09_brazil":
            {
                if (__app.getUserLevel() == 800)
                {
                    TutorialManager.StartTutorialSequence("worldmap_trick_reversespin");
                }
            }
            break;

            case "r012_atlantic_islands":
            {
                if (__app.getUserLevel() == 1100)
                {
                    TutorialManager.StartTutorialSequence("worldmap_trick_ars");
                }
            }
            break;

            case "r015_uk":
            {
                if (__app.getUserLevel() == 1400)
                {
                    TutorialManager.StartTutorialSequence("worldmap_trick_invert_air");
                }
            }
            break;
        }

        //Always try to show the energy tutorial
        if (__app.getUserNbLives() < ISJourney.CONFIG_USER_LIVES_MAX)
        {
            // This runs in addition to any region sequence started above, whenever lives are under
            // the configured maximum.
            TutorialManager.StartTutorialSequence("region_lives");
        }
    }

    public  void centerViewOnLevel(int _levelIndex)
    {
        __view.centerViewOnLevel(_levelIndex);
    }

    public void centerViewOnLevelById(int _levelId, bool _useTween = true)
    {
        __view.centerViewOnLevelById(_levelId, _useTween);
    }

    public void hide()
    {
        __view.hideScreen();
    }

    /// <summary>
    /// Plays the button sound, snaps the camera to the spot without a tween, then passes the level
    /// id to the UI controller.
    /// </summary>
    public void OnSpotClicked(int _idSpot)
    {
        SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
        // At this moment, the level selected will be centered even if it's the last level.
        centerViewOnLevelById(_idSpot, false);
        __uiCtrl.clickOnSpot(_idSpot);
    }

    /// <summary>
    /// Returns null when no pooled widget carries that id.
    /// </summary>
    public YRRegionMapSpotWidget findSpotWidget(int _levelId)
    {
        return __view.findSpotWidget(_levelId);
    }

}
