/*
 * Holds one sprite for each of eight swipe directions. Init maps each direction to its sprite and
 * makes every sprite fully transparent. Blink attaches a YRSwipeBlinker to the direction's sprite,
 * or reuses the existing one, and starts it with 1f. Init must run before Blink.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRSwipeIndicator : MonoBehaviour
{
	public UISprite N, NE, E, SE, S, SW, W, NW;
	
	private Dictionary<YRSwipeDirection, UISprite> swipeIndicators;
	
	public void Init()
	{
		swipeIndicators	= new Dictionary<YRSwipeDirection, UISprite>();
		swipeIndicators.Add(YRSwipeDirection.N, N);
		swipeIndicators.Add(YRSwipeDirection.NE, NE);
		swipeIndicators.Add(YRSwipeDirection.E, E);
		swipeIndicators.Add(YRSwipeDirection.SE, SE);
		swipeIndicators.Add(YRSwipeDirection.S, S);
		swipeIndicators.Add(YRSwipeDirection.SW, SW);
		swipeIndicators.Add(YRSwipeDirection.W, W);
		swipeIndicators.Add(YRSwipeDirection.NW, NW);
		
		foreach(KeyValuePair<YRSwipeDirection, UISprite> kv in swipeIndicators)
		{
			kv.Value.alpha = 0.0f;
		}
	}

	
	public void Blink(YRSwipeDirection dir)
	{
		try
		{
			//get related sprite
			UISprite spr = swipeIndicators[dir];
			YRSwipeBlinker blinker = spr.gameObject.GetComponent<YRSwipeBlinker>();
			if(blinker == null)
			{
				blinker = spr.gameObject.AddComponent<YRSwipeBlinker>();
			}
			blinker.Init(spr, 1f);
		}
		catch
		{
			// If Blink is called before Init, the lookup on the null dictionary throws and lands
			// here. The table is built, but that blink is dropped.
			Init();
		}

	}
}
