// Stand-in for the sprite Outline effect plug-in: own code written from the game's calls.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public bool shown;

    public void Enable()
    {
        shown = true;
    }

    public void Disable()
    {
        shown = false;
    }
}
