/*
 * Tray buttons that forward presses to OperatingRoomPlayground: ButtonOfPanel passes its number,
 * position and object to SelectionPatch, and ButtonPanelBack cancels the choice.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonOfPanel : MonoBehaviour {
    public int number;
    public int numVariant;
    private string gameMode;

    private void Start()
    {
        // Without a stored mode gameMode is null and every button stays visible.
        gameMode = OperatingRoomPlayground.Instance.GameMod;
        // Only variant 2 depends on the mode; other variants show in every mode.
        if (numVariant == 2 && gameMode == "easy")
        {
            gameObject.SetActive(false);
            print("name btn" + gameObject.name);
        }
    }

    public void ButtonPress()
    {
        OperatingRoomPlayground.Instance.SelectionPatch(number, gameObject.transform.position, gameObject);
    }
}

public class ButtonPanelBack : MonoBehaviour
{
    public void TrayCancel()
    {
        OperatingRoomPlayground.Instance.CancelChoice();
    }
}
