/*
 * Turns a single touch, or a left mouse drag in the editor, into one of eight compass directions.
 * A swipe only starts when its press lands on the collider as seen from the camera passed to
 * setRestriction, which must be called before any press is checked. checkForSwipe reads the
 * current frame's input, so it must run every frame to catch presses and releases. beginSwipe
 * records the start point and finger, endSwipe measures the drag and clears the state, and drags
 * shorter than the minimum return NONE.
 */
using UnityEngine;

public class ISInputSwipeController
{
	protected Camera __camera;
	protected BoxCollider __collider;

	protected int __currentFingerId;
	protected Vector2 __startSwipePosition;
	protected bool __isSwiping;
	protected float __swipeMinSize;

	public ISInputSwipeController()
	{
		// -1 means no finger is being tracked.
		__currentFingerId = -1;
		// Squared length threshold, compared against sqrMagnitude: 1% of screen width, squared. At
		// 1080 px wide that is 10.8 px, so 116.64.
		__swipeMinSize = 0.01f*Screen.width*(0.01f*Screen.width);
		__isSwiping = false;
	}

	public void setRestriction(Camera _camera, BoxCollider _collider)
	{
		__collider = _collider;
		__camera = _camera;
	}

	public YRSwipeDirection checkForSwipe()
	{
		YRSwipeDirection swipe = YRSwipeDirection.NONE;

		if (GameConfig.IsAndroid() || GameConfig.IsIOS())
		{
			// A Began touch is ignored while another swipe is in progress. An Ended touch only
			// counts for the tracked finger, and the first one that gives a direction stops the
			// scan.
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					if (!__isSwiping)
					{
						beginSwipe(touch.position, touch.fingerId);
					}
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					if (touch.fingerId == __currentFingerId)
					{
						swipe = endSwipe(touch.position);
						if (swipe != YRSwipeDirection.NONE)
						{
							break;
						}
					}
				}
			}
		}
		else if (GameConfig.IsEditor())
		{
			if (!__isSwiping && Input.GetMouseButtonDown(0))
			{
				// The mouse always uses finger id 0.
				beginSwipe(Input.mousePosition, 0);
			}
			else if (__isSwiping && Input.GetMouseButtonUp(0))
			{
				swipe = endSwipe(Input.mousePosition);
			}
		}

		return swipe;
	}

	protected void beginSwipe(Vector2 _position, int _fingerId)
	{
		bool ok = isSwipeInArea(_position);
		if (ok)
		{
			__isSwiping = true;
			__startSwipePosition = _position;
			__currentFingerId = _fingerId;
		}
	}

	protected bool isSwipeInArea(Vector2 _position)
	{
		Ray ray = __camera.ScreenPointToRay(_position);
		RaycastHit hit;
		if (__collider.Raycast(ray, out hit, Mathf.Infinity))
		{
			return true;
		}
		return false;
	}

	protected YRSwipeDirection endSwipe(Vector2 _position)
	{
		YRSwipeDirection swipe = YRSwipeDirection.NONE;
		if (__isSwiping)
		{
			Vector2 direction = getFinalSwipe(_position);
			swipe = convertDirectionToSwipe(direction);
			__isSwiping = false;
		}
		// The tracked finger is cleared even when no swipe was active.
		__currentFingerId = -1;
		return swipe;
	}

	protected Vector2 getFinalSwipe(Vector2 _position)
	{
		Vector2 swipe = _position-__startSwipePosition;
		// Shorter drags yield the zero vector, which convertDirectionToSwipe maps to NONE.
		bool ok = swipe.sqrMagnitude > __swipeMinSize;
		if (ok)
		{
			return swipe.normalized;
		}
		return Vector2.zero;
	}

	protected YRSwipeDirection convertDirectionToSwipe(Vector2 _direction)
	{
		YRSwipeDirection swipe = YRSwipeDirection.NONE;

        if (_direction != Vector2.zero)
        {
            _direction.Normalize();

			// yWay is the horizontal component and zWay the vertical one. Beyond ±0.92
			// horizontally the swipe is pure E or W; otherwise up or down is chosen by the sign of
			// zWay, and a diagonal by yWay beyond ±0.38. For example, (0.6, 0.8) gives yWay 0.6
			// and zWay 0.8, so NE; (0.2, -0.98) gives S.
			float yWay = Vector2.Dot(_direction, Vector2.right);
            if (yWay > 0.92f)
            {
                swipe = YRSwipeDirection.E;
            }
            else if (yWay < -0.92f)
            {
                swipe = YRSwipeDirection.W;
            }
            else
            {
				float zWay = Vector2.Dot(_direction, Vector2.up);
                if (zWay > 0)
                {
                    if (yWay > 0.38f)
                    {
                        swipe = YRSwipeDirection.NE;
                    }
                    else if (yWay < -0.38f)
                    {
                        swipe = YRSwipeDirection.NW;
                    }
                    else
                    {
                        swipe = YRSwipeDirection.N;
                    }
                }
                else
                {
                    if (yWay > 0.38f)
                    {
                        swipe = YRSwipeDirection.SE;
                    }
                    else if (yWay < -0.38f)
                    {
                        swipe = YRSwipeDirection.SW;
                    }
                    else
                    {
                        swipe = YRSwipeDirection.S;
                    }
                }
            }
        }

		return swipe;
	}
}
