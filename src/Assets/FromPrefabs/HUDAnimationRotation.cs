/*
 * Wobbles the object about Z on a timer. Each step cancels the previous tilt and then tilts by a
 * new random angle to the opposite side, so the object alternates around its starting orientation.
 */
using UnityEngine;

/// <summary>
/// Purpose: Make an object rotate
/// </summary>
public class HUDAnimationRotation : HUDAnimation
{

    public float m_RotationAngleMax = 20.0f;
    public float m_RotationAngleMin = 0.0f;

    private float m_RotationAngle = 0.0f;
    private float m_Side = 1.0f;


    void Start()
    {
        FirstAnimationStep();

        InvokeRepeating("NextAnimationStep", 0.0f, m_AnimationInterval);
    }

    protected override void FirstAnimationStep()
    {
        m_RotationAngle = m_RotationAngleMax;

        transform.Rotate(0, 0, m_RotationAngleMax * m_Side);
    }

    protected override void NextAnimationStep()
    {
        // Flipping the sign first makes the next Rotate undo the previous tilt. For example, a
        // tilt of +20 is followed by -20, which returns the object to zero.
        m_Side *= -1.0f;

        transform.Rotate(0, 0, m_RotationAngle * m_Side);

        m_RotationAngle = Random.Range(m_RotationAngleMin, m_RotationAngleMax);

        transform.Rotate(0, 0, m_RotationAngle * m_Side);
    }


}
