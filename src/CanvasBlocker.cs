/*
 * Reports blocker state through static events. Enabling the object raises OnCanvasLocked(true),
 * disabling it raises OnCanvasLocked(false), and a pointer click on it raises OnClick.
 * DialoguePanel subscribes to OnClick to close itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasBlocker : MonoBehaviour, IPointerClickHandler
{
    public delegate void ActionCallback();
    public static event ActionCallback OnClick;

    public delegate void Callback(bool locked);
    public static event Callback OnCanvasLocked;

    private void OnEnable()
    {
        if (CanvasBlocker.OnCanvasLocked != null)
        {
            CanvasBlocker.OnCanvasLocked(true);
        }
    }

    private void OnDisable()
    {
        if (CanvasBlocker.OnCanvasLocked != null)
        {
            CanvasBlocker.OnCanvasLocked(false);
        }
    }

    private void Action()
    {
        if (CanvasBlocker.OnClick != null)
        {
            CanvasBlocker.OnClick();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Action();
    }
}
