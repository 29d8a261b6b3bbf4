using DG.Tweening;
using UnityEngine;

/// <summary>
/// Starts the menu music and plays the greeting one second later.
/// </summary>
public class MainMenuController : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        AudioController.PlayMusic("Loop 27 song");
        DOVirtual.DelayedCall(1, () =>
        {
            AudioController.PlaySound("hp-1");
        });
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
