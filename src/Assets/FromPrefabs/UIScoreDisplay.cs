/*
 * Shows an integer score in the child label named "Label - Score". Awake looks this label up and
 * overwrites any inspector assignment.
 */
using UnityEngine;
using YRTools.Unity;

public class UIScoreDisplay : MonoBehaviour
{
    public UILabel m_ScoreText;

    private void Awake()
    {
        m_ScoreText = transform.Find("Label - Score").GetComponent<UILabel>();
    }

    public void updateScore(int _score)
    {
        m_ScoreText.text = _score.ToString ();
    }

}
