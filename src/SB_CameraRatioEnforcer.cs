/*
 * Keeps a camera's viewport at a fixed aspect ratio in the editor and web player by shrinking and
 * centring its rect every frame. Components on other platforms, or without a Camera, destroy
 * themselves at start.
 */
using UnityEngine;


public class CameraRatioEnforcer : MonoBehaviour {
	
	Camera cachedCam = null;
	Rect cachedRect;
	
	public static float ForcedRatioWidth = 16.0f;
	public static float ForcedRatioHeight = 9.0f;
	public static float ForcedRatio
	{
		get{
			if(Application.isWebPlayer || Application.isEditor)
				return ForcedRatioWidth / ForcedRatioHeight;
			else
				return (float)Screen.width / (float)Screen.height;
		}
	}
	
	void Start () {
		
		if( !Application.isWebPlayer && !Application.isEditor){
			
			Destroy(this);
			return;
		}
		
		Init();

	}
	
	void Init(){
		
		cachedCam = GetComponent<Camera>();
		
		if(cachedCam == null){
			
			Debug.Log("[CameraRatioEnforcer] - Unable to find any Camera on gameObject : " + this.gameObject.name);
			
			Destroy(this);
			return;
		}
		
	}
	
	void Update () {
		EnforceRatio();
	}
	
	
	void EnforceRatio(){
		
		float forcedScreenRatio = CameraRatioEnforcer.ForcedRatio;
		float currentScreenRatio = (float)Screen.width / (float)Screen.height;
		
		// For a 4:3 screen against 16:9 this is 1.333/1.778 = 0.75, giving full width, 0.75 height
		// and y = 0.125, with bars above and below.
		float heightRatio = currentScreenRatio / forcedScreenRatio;
		
		// A ratio of exactly 1 leaves the rect unchanged.
		if(heightRatio < 1.0f)
		{
			cachedRect = cachedCam.rect;
			
			cachedRect.width = 1.0f;
			cachedRect.height = heightRatio;
			cachedRect.x = 0.0f;
			cachedRect.y = (1.0f - heightRatio) * 0.5f; 
			
			cachedCam.rect = cachedRect;
		}
		else if(heightRatio > 1.0f)
		{
			// Wider screens get side bars: a ratio of 2 gives width 0.5 centred at x = 0.25.
			float widthRatio = 1.0f/heightRatio;
			
			cachedRect = cachedCam.rect;
			
			cachedRect.width = widthRatio;
			cachedRect.height = 1.0f;
			cachedRect.x = (1.0f - widthRatio) * 0.5f;
			cachedRect.y = 0.0f;
			
			GetComponent<Camera>().rect = cachedRect;
		}
	}
}
