/*
 * Moves this object with each touch-down gesture, scaling the delta by 1/100 and pinning z to -10.
 * The move applies only when the new position lies strictly inside x (-8,8) and y (-4,4). Handlers
 * are subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using DG.Tweening;
using EnumeratorsType;

public class Microscope : MonoBehaviour
{

	bool movedmicro;

	Vector2 tmp;

	Vector2 horizontalLimit; 
	Vector2 verticalLimit;

	public void OnDisable()
	{
		EasyTouch.On_SwipeEnd -= OnSwipe;
		EasyTouch.On_TouchDown -= OnTouchStart;
		EasyTouch.On_TouchUp -= OnTouchUp;
	}

	public void OnEnable()
	{
		EasyTouch.On_SwipeEnd += OnSwipe;
		EasyTouch.On_TouchDown += OnTouchStart;
		EasyTouch.On_TouchUp += OnTouchUp;
	}


	void OnSwipe(Gesture gesture)
	{
		print("swipe start");
	}

	void OnTouchStart(Gesture gesture)
	{

		tmp = gameObject.transform.position;
		// Example: a delta of (200,-50) shifts the object by (2,-0.5).
		tmp += gesture.deltaPosition / 100;

		if(ClampPosition(tmp))
		{
			gameObject.transform.position = tmp;
		}

		// z is reset even when the move was rejected.
		gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, -10f);
	}


	void OnTouchUp(Gesture gesture)
	{
		
	}

	void Start()
	{
		
		horizontalLimit = new Vector2 (-8f, 8f);
		verticalLimit = new Vector2 (-4f, 4f);
	}

	/// <summary>
	/// Out-of-bounds positions are rejected, not clamped, and the bounds themselves count as
	/// outside.
	/// </summary>
	bool ClampPosition(Vector2 pos)
	{
		if(pos.x > horizontalLimit.x && pos.x < horizontalLimit.y &&
			pos.y > verticalLimit.x && pos.y < verticalLimit.y)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	void Update ()
	{
		if (movedmicro) 
		{

		}
	}

}
