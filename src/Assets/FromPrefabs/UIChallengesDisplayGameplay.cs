using System.Collections.Generic;

//! The level's goals on the gameplay HUD (the challenge widgets of UIChallengeDisplayer) with their progress during the run:
//! a goal in progress shows its value, a done goal turns to success, a failed one to failure
public class UIChallengesDisplayGameplay : UIChallengeDisplayer
{
    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void setChallenge(ISJourneyChallengeResult _challenge)
    {
        gameObject.SetActive(true);
        setChallenge(_challenge.getChallenge());
        updateChallengeProgression(_challenge);
    }

    public void updateChallengeProgression(ISJourneyChallengeResult _challengeResult)
    {
        List<ISJourneyChallengeGoalResult> __goals = _challengeResult.getGoals();
        for (int i = 0; i < __goals.Count; ++i)
        {
            UIChallenge __challengeUI = __challenges[i].GetComponent<UIChallenge>();
            string __text = YRUIController.GetGoalTextForInterface(__goals[i].getGoal()) + __goals[i].getDisplayedSuffix();
            int __status = __goals[i].getStatus();

            if (__status == ISJourneyChallengeGoalResult.STATUS_DONE || __status == ISJourneyChallengeGoalResult.STATUS_FAILED)
            {
                __challengeUI.DisplayResultChallenge(__text, __status == ISJourneyChallengeGoalResult.STATUS_DONE);
            }
            else
            {
                __challengeUI.DisplayPresentationChallenge(__text);
            }
        }
    }
}
