/*
 * Handles organs that can be operated on. Activate reveals one hole of an InternalOrgan, blinks
 * the organ's outline, points the tutorial at the hole and returns its numbered HoleOfOrgane.
 * Tapping the organ while it is selectable zooms the operating room to it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HoleOfOrgane : MonoBehaviour
{

	public int numberPatch;
	public int Number { get { return numberPatch; } }
}


public class InternalOrgan : MonoBehaviour
{
	private Outline outline;
	public bool isSelection;
	private SpriteRenderer sprite;

	public Vector2 zoomPositons;

	public DG.Tweening.Tween tweenOutline;

	public List<Transform> hole;
	private Transform SelectHole;

	public bool isSelect { set { isSelection = value; } }

	public void Awake()
	{
		outline = GetComponent<Outline>();
		sprite = GetComponent<SpriteRenderer>();
        // Appended after any serialized entries, so Activate's indexes 0 and 1 are these children
        // only when the inspector list is empty.
        hole.Add(transform.GetChild(0));
        hole.Add(transform.GetChild(1));
    }


    public int SortLayerOrgan
    {
        get
        {
            return sprite.sortingOrder;
        }
        set {
               sprite.sortingOrder = value;
        }
    }

    private string gameMode;
    public HoleOfOrgane Activate()
	{
		isSelection = true;
		int holeIndex;
		// gameMode is read in Start, so before Start it is null and index 0 is used; integer
		// Random.Range(0, 2) gives 0 or 1.
		if (gameMode == "hard")
        {
            holeIndex = Random.Range(0, 2);
        }
        else
        {
            holeIndex = 0;
        }

		hole[holeIndex].gameObject.SetActive(true);
		// Repeats forever: each 0.5 s cycle turns the outline on and off again 0.25 s later, until
		// DeactivateMarker kills it.
		tweenOutline = DOVirtual.DelayedCall(0.5f, () =>
		{
			outline.Enable();
			DOVirtual.DelayedCall(0.25f, () =>
			{
				outline.Disable();
			});
		}).SetLoops(-1);
		TutorialController.Instance.TapToPoint(hole[holeIndex].transform.position);
		return hole[holeIndex].GetComponent<HoleOfOrgane>();
	}

	public void DeactivateMarker()
	{
		tweenOutline.Kill();
		outline.Disable();
	}

	public void Start ()
		{
		gameMode = OperatingRoomPlayground.Instance.GameMod;
	}


	public void OnDisable()
	{
		EasyTouch.On_TouchStart -= OnTouchDown;
	}

	public void OnEnable()
	{
		EasyTouch.On_TouchStart += this.OnTouchDown;
	}


	void OnTouchDown(Gesture gesture)
	{
		if (gesture.pickedObject)
		{
			OperatingRoomPlayground.Instance.ScrMsg(gesture.pickedObject.gameObject.name);
			if (gesture.pickedObject.gameObject == gameObject && isSelection)
			{
				TutorialController.Instance.DestroyAllHelps();
				// Cleared first so further taps do not zoom again until the organ is reactivated.
				isSelection = false;
				OperatingRoomPlayground.Instance.ZoomToOrgan(zoomPositons, 2.3f);
			}
		}
	}
}
