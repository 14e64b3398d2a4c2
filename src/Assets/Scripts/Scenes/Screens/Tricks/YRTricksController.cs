/*
 * Controls the trick list screen. open fills the view with the app's tricks sorted by level, along
 * with their status, then selects one trick and starts the trick tutorial. Selecting a trick shows
 * its name and image, plus its controls when it is unlocked or the region to reach when it is
 * locked. setView must be called before open or hide, since both use __view.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRTricksController {

    protected YRJourneyApp  __app;
    protected YRUIController __uiCtrl;
    protected YRTricksView  __view;
    /// <summary>
    /// Code of the trick on screen. It persists between opens, so reopening without an argument
    /// restores the last selection.
    /// </summary>
    protected string        __currentTrick = string.Empty;

    public      YRTricksController(YRJourneyApp _app, YRUIController _uiCtrl)
    {
        __app = _app;
        __uiCtrl = _uiCtrl;
    }

    public void setView(YRTricksView _view)
    {
        __view = _view;
        __view.init(this);
    }

    public void     open(string _trickToSelect = "")
    {
        __view.showScreen();

        List<ISSurfEngineTrick> trickList = __app.getTrickListSortedByLevel();
        List<bool> trickStatus = __app.getTrickListStatus(trickList);

        __view.initTrickList(trickList, trickStatus);

        // The trick is chosen from the argument first, then the last shown trick, then the first
        // trick in the list, which must not be empty in that case.
        if (_trickToSelect == string.Empty)
        {
            if (__currentTrick != string.Empty)
            {
                _trickToSelect = __currentTrick;
            }
            else
            {
                _trickToSelect = trickList[0].getCode();
            }
        }

        selectTrick(_trickToSelect);

        manageTutorial();
    }

    protected void      selectTrick(string _code)
    {
        ISSurfEngineTrick trick = __app.getTrick(_code);

        // An unknown code changes nothing, and the previous selection stays on screen.
        if (trick != null)
        {
            __currentTrick = _code;

            __view.selectInList(__currentTrick);

            __view.setTrickInfos(trick.getName(), trick.getImage());

            bool isUnlocked = __app.isTrickUnlocked(__currentTrick);
            if (isUnlocked)
            {
                __view.setTrickControl(trick.getType(), trick.getSwipeDirection());
            }
            else
            {
                // A locked trick shows the name of the region that holds the level the app returns
                // for this trick.
                int levelId = __app.getTrickLevelOn(__currentTrick);
                string regionName = __app.getRegionNameOfLevelId(levelId);
                __view.setTrickUnlockedGoal(regionName);
            }
        }
    }

    protected void manageTutorial()
    {
        TutorialManager.StartTutorialSequence("trick_welcome");
    }

    public void     hide()
    {
        __view.hideScreen();
    }

    public void     onTrickSelected(string _code)
    {
        // Clicking the current trick again plays no sound and changes nothing.
        if (_code != __currentTrick)
        {
            SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
            selectTrick(_code);
        }
    }

    public void     onClose()
    {
        __uiCtrl.clickOnCloseTricks();
    }
}
