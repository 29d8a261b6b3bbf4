using FenveFen;
using UnityEngine;

/// <summary>
/// Vibrates the device while vibration is on in the settings.
/// </summary>
public static class Vibration
{
    // Handheld.Vibrate takes no length, so milliseconds is not used.
    public static void Vibrate(long milliseconds)
    {
        if (GameSettings.IsVibroEnabled())
            Handheld.Vibrate();
    }
}
