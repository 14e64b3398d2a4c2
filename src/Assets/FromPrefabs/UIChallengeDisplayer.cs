/*
 * Shows a journey challenge's goals as a column of pooled UIChallenge rows. Awake builds NB_GOALS
 * rows from the Challenge resource prefab and stacks them downward, WIDGET_HEIGHT apart.
 * setChallenge fills one row per goal in either presentation or result form, then hides the unused
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;

using YRTools.Unity;
using MelleBex.Shared.Data;

public class UIChallengeDisplayer : MonoBehaviour
{
    /// <summary>
    /// Pool of row objects, indexed by goal index; it stays null if the prefab fails to load.
    /// </summary>
    protected List<GameObject> __challenges;

    protected static float WIDGET_HEIGHT = 80.0f;         // the amount of space we have between each rendered challenge
    protected static int NB_GOALS = 5;
    
    private void Awake()
    {
        initGoalsPool();
    }
    
    protected void initGoalsPool()
    {
        GameObject challenge = Resources.Load("Challenge") as GameObject;
        if (challenge == null)
        {
            Debug.LogError("[UIChallengeDisplayer] Can't load the prefab 'Challenge'");
            return;
        }
        float yPos = 0.0f;

        __challenges = new List<GameObject>();
        // With five goals and a spacing of 80, the rows sit at y = 0, -80, -160, -240 and -320.
        for (int i = 0; i < NB_GOALS; ++i)
        {
            GameObject go = (GameObject)Instantiate(challenge);
            if (go == null)
            {
                Debug.LogError("[UIChallengeDisplayer] Can't instantiate object type 'Challenge'");
                // A failed instantiate is skipped, which leaves fewer entries than NB_GOALS.
                continue;
            }

            // set the parent and reset scale
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;

            // position it
            go.transform.localPosition = new Vector3(0, yPos);
            yPos -= WIDGET_HEIGHT;

            __challenges.Add(go);
        }
    }

    public void setChallenge(ISJourneyChallenge _challenge, ISJourneyChallengeResult _result = null)
    {
        List<ISJourneyChallengeGoal> __goals = _challenge.getGoals();

        // Each goal index is used directly as a pool index, so the challenge must have at most
        // NB_GOALS goals.
        for (int i = 0; i < __goals.Count; ++i)
        {
            GameObject __goUI = __challenges[i];
            __goUI.SetActive(true);

            UIChallenge __challengeUI = __goUI.GetComponent<UIChallenge>();

            // create the text to display
            string __textToDisplay = YRUIController.GetGoalTextForInterface(__goals[i]);
            string __iconName = __goals[i].getIconName();

            // When a result is given, each row switches to success or failure colours and appends
            // its suffix to the goal text.
            if (_result != null)
            {
                bool __success = _result.isGoalSuccess(i);
                string __suffix = _result.getGoalDisplayedSuffix(i);
               
                __challengeUI.DisplayResultChallenge(__textToDisplay + __suffix, __success);
            }
            else
            {
                // no result yet, display the text with the normal color
                __challengeUI.DisplayPresentationChallenge(__textToDisplay);
            }

            __challengeUI.SetAtlasIconName(__iconName);
        }

        // Rows past the goal count are hidden. For example, three goals hide rows 3 and 4.
        for (int i = __goals.Count; i < NB_GOALS; ++i)
        {
            __challenges[i].SetActive(false);
        }
    }
}
