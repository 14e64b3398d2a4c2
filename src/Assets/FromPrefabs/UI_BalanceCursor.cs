using UnityEngine;

//! The rider's balance on the gameplay HUD: a cursor on a gauge, from 0 (falling) to 1 (steady)
public class UI_BalanceCursor : MonoBehaviour
{
    public UISlider m_cursor;

    public void updateBalance(float _balance)
    {
        m_cursor.sliderValue = Mathf.Clamp01(_balance);
    }
}
