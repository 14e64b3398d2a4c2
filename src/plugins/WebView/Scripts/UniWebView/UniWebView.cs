/*
 * Declares two enums with explicit integer values, each starting at zero.
 */
using UnityEngine;

public enum UniWebViewOrientation {
	Portrait = 0,
	LandScape = 1
}

public enum UniWebViewTransitionEdge {
	/// <summary>
	/// None is zero, so an unset value of this enum means None.
	/// </summary>
	None = 0,
	Top = 1,
	Left = 2,
	Bottom = 3,
	Right = 4
}
