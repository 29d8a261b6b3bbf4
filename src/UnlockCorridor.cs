/*
 * Exposes a blocker object field and a ShowTable button hook.
 */
using UnityEngine;

public class UnlockCorridor : MonoBehaviour {

    public GameObject blocker;

    public void ShowTable()
    {
        
    }
}
