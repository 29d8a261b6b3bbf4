/*
 * Controls a closet door's Spine animation and collider. At start there is a one-in-ten chance it
 * opens; otherwise it idles with its collider off. Close shuts it with a sound.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;

public class DoorController : MonoBehaviour
{
	private SkeletonAnimation animation;
	private bool isOpen;

	public void Awake()
	{
		animation = GetComponent<SkeletonAnimation>();
	}

	public bool IsOpen { get { return isOpen; } }

	public void Close()
	{
		AudioController.PlaySound("doorCollision");
		isOpen = false;
		GetComponent<BoxCollider2D> ().enabled = false;
		animation.state.SetAnimation(0, "DoorClosing", false);
	}

	// Use this for initialization
	void Start ()
	{
		// random 1 closet open
		if (Random.Range (0, 10) == 3)
		{
			// Only this branch leaves the collider as it was; both other paths disable it.
			isOpen = true;
			animation.state.SetAnimation(0, "DoorOpening", false);
		}
		// else closet closed
		else
		{
			isOpen = false;
			GetComponent<BoxCollider2D> ().enabled = false;
			animation.state.SetAnimation(0, "Idle", false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
