/*
 * Moves a pipette with EasyTouch drag deltas and keeps it inside the GetScreen bounds. It also
 * exposes the sight and drop transforms that the scene controller animates. Init tints the drop
 * sprite and the UI image with the mixture color. Revert hides the drop at zero scale at its local
 * start point.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PipetteInOpenMicro : MonoBehaviour
{
    public Transform sight; 
    public GameObject drib;
    public SpriteRenderer spriteDrib;
    public Image colorOBJ;
    Vector2 tmp;

    public Transform Sight{get{return sight;}}
    public Transform Drib{get{return drib.transform;}}
    public Image GetImageOBJ{get{return colorOBJ;}}

    public void Init(Color32 color)
    {
	    spriteDrib.color = color;
        colorOBJ.color = color;
        Revert();
    }

    public void Revert()
    {
        // Spatter calls this after each drop lands, so the drop is hidden and ready for the next
        // one.
        drib.transform.localScale = Vector2.zero;
        drib.transform.localPosition = new Vector2(0.9f, 0.8f);
    }

    public void OnDisable()
    {
	    EasyTouch.On_TouchDown -= OnTouchStart;
	    EasyTouch.On_TouchUp -= OnTouchUp;
    }

    /// <summary>
    /// OnDisable removes these same handlers, so a disabled pipette gets no touch events.
    /// </summary>
    public void OnEnable()
    {
	    EasyTouch.On_TouchDown += OnTouchStart;
        EasyTouch.On_TouchUp += OnTouchUp;
    }


    void OnTouchStart(Gesture gesture)
    {
	    tmp = gameObject.transform.position;
	    // The touch delta is scaled by 1/100, so a 50-pixel drag moves the pipette 0.5 world
	    // units.
	    gameObject.transform.position = tmp + gesture.deltaPosition / 100;

	    Vector2 clampedPos = transform.position;
	    // Clamped after the move, so a fast drag past an edge stops exactly at that edge.
	    clampedPos.x = Mathf.Clamp(clampedPos.x, GetScreen.left, GetScreen.right);
	    clampedPos.y = Mathf.Clamp(clampedPos.y, GetScreen.bottom, GetScreen.top);
	    transform.position = clampedPos;
    }

    void OnTouchUp (Gesture gesture)
	{}
}
