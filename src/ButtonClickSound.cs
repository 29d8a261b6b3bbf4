/*
 * Plays a click sound and a 10 ms vibration when the attached Button is clicked. Without a Button,
 * it does the same on every value change of an attached Toggle, on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSound : MonoBehaviour
{
    string ClickSound = "Button - Click";
    [HideInInspector]
    public bool enabled = true;
    void Awake() {

        Button button = GetComponent<Button>();
        if (button)
        {
            button.onClick.AddListener(() => PlayOnCLick());
        }
        else
        {
            Toggle toggle = GetComponent<Toggle>();
            if (toggle)
            {
                toggle.onValueChanged.AddListener((param) => { PlayOnCLick(); });
            }
        }
    }

    private void PlayOnCLick()
    {
        // This public flag is read at click time and mutes both the sound and the vibration.
        if (enabled)
        {
            AudioController.PlaySound(ClickSound);
            Vibration.Vibrate(10);
        }
    }
}
