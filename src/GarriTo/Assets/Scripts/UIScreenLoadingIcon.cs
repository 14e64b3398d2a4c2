/*
 * Adds nothing to UIScreen; Start and Update are empty.
 */
using UnityEngine;

public class UIScreenLoadingIcon
    : UIScreen 
{
    private void Start () {
    
    }
    
    private void Update ()
    {
    
    }
}
