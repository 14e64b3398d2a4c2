/*
 * Each highlight adds itself once to DeepLinkManager.Highlights and at once deactivates its
 * GameObject. It stays hidden until DeepLinkManager shows the highlights whose ParentedElement
 * matches a requested element. Loading a level hides it again. Show and Hide only switch the
 * GameObject's active state.
 */
using UnityEngine;

/// <summary>
/// Highlight element revealed through deep linking
/// </summary>
public class DeepLinkHighlight : MonoBehaviour {

	public enum Element {
		Login_To_WorldMap,
		WorldMap_To_Quiver,
		Quiver_To_WorldMap,
		Tricks,
		RegionBackButton,
		Help,

		Region1,
		GAMEPLAY_CUTBACK,
		GAMEPLAY_STALL,
		GAMEPLAY_TUBE,
		GAMEPLAY_UPDOWN,
		GAMEPLAY_TRICKS,
		GAMEPLAY_EXIT,
		GAMEPLAY_TAKEOFF,
		GAMEPLAY_TAKEOFF_BOTTOM,
		GAMEPLAY_CAMERA,
		GAMEPLAY_BALANCE_BAR,
		GAMEPLAY_CHALLENGE_INFO,
		GAMEPLAY_SCORE_BAR,
		GAMEPLAY_LOCKED_COMMANDS,
		GAMEPLAY_WIDGET_TUBE,
		GAMEPLAY_WIDGET_CUTBACK,

		QUIVER_PRODUCTS,
		QUIVER_AVATAR,
		QUIVER_CASH,

	}

	public Element ParentedElement;

	/// <summary>
	/// Set by whichever of Awake or Start runs first, so the highlight is added to the shared list
	/// and hidden only once.
	/// </summary>
	bool Initialized = false;

	void Awake()
	{
		if ( !Initialized )
		{
			DeepLinkManager.Highlights.Add( this );
			Hide();

			Initialized = true;
		}
	}

	void Start () {
		if ( !Initialized )
		{
			DeepLinkManager.Highlights.Add(this);
			Hide();

			Initialized = true;
		}
	}

	void OnLevelWasLoaded()
	{
		Hide();
	}

	public void Show()
	{
		if ( transform != null && gameObject != null )
		{
			this.gameObject.SetActive(true);
		} else
		{
			Debug.LogWarning("Can't SetActive(true) because gameObject is null");
		}
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

}
