/*
 * Dispatches the first touch to InputBase components each frame. Update first sends it to every
 * focused object, then raycasts at the touch and sends it to an unfocused InputBase hit there.
 * Last, it updates the world touch position and its per-frame delta. LockListener(true) stops all
 * of this until unlocked or Release.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour 
{
	public static InputManager Instance;

	public LayerMask touchInputMask;

	private List<InputBase> focused;

	private Vector2 touchPosition, prevTouchPosition, deltaPosition;

    private bool lockTouchListener = false;

	void Awake () 
    {
		Instance = this;
    }

    private void Start ()
    {
        // The focus methods rely on this list, so they need Start to have run.
        focused = new List<InputBase>();
        lockTouchListener = false;
        touchPosition = new Vector2();
        prevTouchPosition = new Vector2();
        deltaPosition = new Vector2();
    }

    public void Release ()
    {
        focused.Clear();
        lockTouchListener = false;
    }

    public void LockListener (bool _lock)
    {
        lockTouchListener = _lock;
    }

    public bool IsListenerLocked ()
    {
        return lockTouchListener;
    }

    public Vector2 GetTouchPosition ()
    {
        return touchPosition;
    }

    public Vector2 GetDeltaPosition () 
    {
        return deltaPosition;
    }

    public bool HasFocusedObjects ()
    {
        return focused.Count > 0;
    }

    public bool IsFocused (InputBase _focus)
    {
        return focused.Contains (_focus);
    }

    public void SetFocus (InputBase _focus)
    {
        // Add does not check for duplicates, so focusing twice stores two entries and one
        // RemoveFocus removes only one.
        focused.Add (_focus);
    }

    public void RemoveFocus (InputBase _focus)
    {
        focused.Remove (_focus);
    }

    public void ClearFocus ()
    {
        focused.Clear ();
    }

	private void CheckTouch (TouchPhase phase, Vector3 position)
	{
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint (position);

		RaycastHit2D raycastHit2D = Physics2D.Raycast (worldPoint, Vector2.zero, 20f, touchInputMask);

		if (raycastHit2D.collider != null)
		{
			GameObject go = raycastHit2D.transform.gameObject;

			InputBase input = go.GetComponent<InputBase> ();

			if (input)
			{
				Touch (input, phase, raycastHit2D.point);
			}
		}
	}

	private bool Touch (InputBase input, TouchPhase phase, Vector2 point, bool focus = false)
	{
		bool didLockTouch = false;    
		// The object's focus state must match the caller's flag: raycast hits pass false and
		// focused dispatch passes true, so a focused object hit by the raycast is skipped there.
		if (input != null && input.IsFocused () == focus)
		{
			// Touch began
			if (phase == TouchPhase.Began)
			{
				didLockTouch = input.OnTouchDown (point);
			}

			// Touch ended
			if (phase == TouchPhase.Ended)
			{
				didLockTouch = input.OnTouchUp (point);
			}

			// Touch is moved or stationary
			if (phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
			{
				didLockTouch = input.OnTouchMove (point);
			}

			// Touch is canceled
			if (phase == TouchPhase.Canceled)
			{
				didLockTouch = input.OnTouchExit (point);
			}
		}

		return didLockTouch;
	}

	private void FocusedItems ()
	{
		// With no touch the phase stays at the enum default, Began, so the focused loop below is
		// skipped.
		TouchPhase touchPhase = new TouchPhase();
		Vector3 position = new Vector3 (); 

		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch (0);
			touchPhase = touch.phase;
			position = touch.position;
		}

		position = Camera.main.ScreenToWorldPoint (position);

		if (touchPhase != TouchPhase.Began)
		{
			// Walking backwards lets a handler remove its own focus without the loop skipping an
			// item.
			for (int i = focused.Count - 1; i >= 0; i--)
			{
				InputBase focused_item = focused[i];

				Touch (focused_item, touchPhase, position, true);
			}
		}
	}

	void Update ()
	{
        // This is saved before the lock check, so while locked neither position nor delta changes.
        prevTouchPosition = touchPosition;
        
        if (lockTouchListener){
            return;
        }
       

		FocusedItems ();
        
		if (Input.touchCount > 0)
		{
            
            Touch touch = Input.GetTouch(0);
     

			CheckTouch (touch.phase, touch.position);
			touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

			if (touch.phase == TouchPhase.Began){
				// On Began the delta becomes zero, so a new touch does not jump from the previous
				// touch's position.
				prevTouchPosition = touchPosition;
			}
        }
        
		deltaPosition = touchPosition - prevTouchPosition;
	}
}
