/*
 * Declares UserCustomization as a YRRiderConfiguration with nothing added.
 */
using UnityEngine;


public class UserCustomization : YRRiderConfiguration
{

}
