/*
 * Enables each of three star sprites once the score reaches that star's threshold. init stores the
 * thresholds and applies a score of 0, so a threshold of zero lights its star immediately.
 */
using UnityEngine;

public class UIScoreStars : MonoBehaviour
{
    public UISprite m_Star1;
    public UISprite m_Star2;
    public UISprite m_Star3;

    protected int __score1;
    protected int __score2;
    protected int __score3;


    public void updateScore(int _score)
    {
        m_Star1.enabled = _score >= __score1;
        m_Star2.enabled = _score >= __score2;
        m_Star3.enabled = _score >= __score3;
    }

    public void init(int _score1, int _score2, int _score3)
    {
        __score1 = _score1;
        __score2 = _score2;
        __score3 = _score3;

        updateScore(0);
    }
}
