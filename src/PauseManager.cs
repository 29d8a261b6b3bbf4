using UnityEngine;

/// <summary>
/// Pauses the audio, and time too when asked; Resume brings back the time scale kept by the
/// first Pause. PanelPause freezes time itself and counts on Resume to restore it.
/// </summary>
public static class PauseManager
{
    static bool paused;
    static float time_scale = 1;

    public static void Pause(bool freezeTime)
    {
        if (!paused)
        {
            paused = true;
            time_scale = Time.timeScale;
        }
        AudioListener.pause = true;
        if (freezeTime)
            Time.timeScale = 0;
    }

    // The flag mirrors Pause's; the kept time scale comes back either way.
    public static void Resume(bool param)
    {
        if (paused)
        {
            paused = false;
            Time.timeScale = time_scale;
        }
        AudioListener.pause = false;
    }
}
