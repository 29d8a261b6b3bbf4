/*
 * Button handler that calls AudioController.Release when clicked.
 */
using UnityEngine;

public class TestBtn : MonoBehaviour {

    public void Click()
    {
        AudioController.Release();
    }
}
