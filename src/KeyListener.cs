using System;
using UnityEngine;

/// <summary>
/// Raises OnKeyPressed when Escape (Android's back) is pressed. Kept through scene loads.
/// </summary>
public class KeyListener : MonoBehaviour
{
    public static event Action<KeyCode> OnKeyPressed;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            OnKeyPressed?.Invoke(KeyCode.Escape);
    }
}
