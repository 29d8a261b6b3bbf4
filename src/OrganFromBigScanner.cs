using UnityEngine;

/// <summary>
/// An organ in the scanner: germs fly at its pivot, and its first seven children are the damage
/// markers that LaserAttak.MicrobeAttak shows.
/// </summary>
public class OrganFromBigScanner : MonoBehaviour
{
    public Transform pivot;

    public Vector2 GetPivot
    {
        get { return pivot.position; }
    }

    /// <summary>
    /// Makes it the organ under attack, starting healed.
    /// </summary>
    public void Activate()
    {
        Reset();
    }

    public void Reset()
    {
        for (int i = 0; i < 7; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
