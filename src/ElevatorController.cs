/*
 * Wraps the elevator's Spine skeleton and its call indicator. CallTheElevator shows or hides the
 * indicator, and the open and close methods play animations on track 0.
 */
using UnityEngine;
using FenveFen;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;

public class ElevatorController : MonoBehaviour
{
    public SkeletonAnimation mainAnimation;
	public GameObject indecator;

    /// <summary>
    /// Exposes the skeleton so callers can chain handlers on animation End events.
    /// </summary>
    public SkeletonAnimation GetAnimation { get { return mainAnimation; } }

    public void CallTheElevator (bool value)
    {
        indecator.SetActive(value);
    }

    public void ElevatorOpen()
    {
        mainAnimation.state.SetAnimation(0, "ElevatorOpening", false);
    }

    public void ElevatorClosed()
    {
        mainAnimation.state.SetAnimation(0, "ElevatorOpening", false);
    }

    public void ElevatorClose()
    {
        mainAnimation.state.SetAnimation(0, "ElevatorClosing", false);
    }

	public void ElevatorClosseAndMoveUp ()
	{

	}

	// Use this for initialization
	void Start ()
    {
        // The indicator starts hidden until someone calls the elevator.
        CallTheElevator(false);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
