using UnityEngine;

/// <summary>
/// Pauses the audio, and time too when asked. Pauses are counted, so a pause inside another (the app
/// going to the background under an open pause panel) leaves the outer one in force; when the last
/// one ends, time and sound run again, whatever the time scale was when it began. PanelPause freezes
/// time itself and counts on Resume to let it run again.
/// </summary>
public static class PauseManager
{
    static int pauses;

    public static void Pause(bool freezeTime)
    {
        pauses++;
        AudioListener.pause = true;
        if (freezeTime)
            Time.timeScale = 0;
    }

    // A Resume with no Pause left changes nothing.
    public static void Resume(bool param)
    {
        if (pauses == 0 || --pauses > 0)
            return;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
}
