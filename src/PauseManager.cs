using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses the audio, and time too when asked. Each Pause keeps the time scale to come back to and
/// its Resume brings it back, so a pause inside another (the app going to the background under an
/// open pause panel) leaves the outer one in force. PanelPause freezes time itself and counts on
/// Resume to restore it.
/// </summary>
public static class PauseManager
{
    static readonly Stack<float> time_scales = new Stack<float>();

    public static void Pause(bool freezeTime)
    {
        time_scales.Push(Time.timeScale);
        AudioListener.pause = true;
        if (freezeTime)
            Time.timeScale = 0;
    }

    // A Resume with no Pause left changes nothing.
    public static void Resume(bool param)
    {
        if (time_scales.Count == 0)
            return;
        Time.timeScale = time_scales.Pop();
        AudioListener.pause = time_scales.Count > 0;
    }
}
