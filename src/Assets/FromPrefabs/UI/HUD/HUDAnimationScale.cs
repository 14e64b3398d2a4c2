using UnityEngine;

/// <summary>
/// Purpose: Make an object scale with pulsing animation
/// </summary>
public class HUDAnimationScale : MonoBehaviour
{


    void Start()
    {

    }


    void Update()
    {

    }


}
