using UnityEngine;

/// <summary>
/// Purpose: Mother class for all animations on HUD
/// </summary>
public class HUDAnimation : MonoBehaviour
{

    //---- Public Attributes
    public float m_AnimationInterval = 0.3f;


    void Start()
    {
        FirstAnimationStep();

        InvokeRepeating("NextAnimationStep", 0.0f, m_AnimationInterval);
    }

    void Update()
    {

    }


    protected virtual void FirstAnimationStep()
    {
        Debug.LogWarning("First Step Animation. This should be overriden.");
    }

    protected virtual void NextAnimationStep()
    {
        Debug.LogWarning("Next Step Animation. This should be overriden.");
    }

}
