// Stand-in for the SOmobileFX effects asset's base class: own code written from the game's calls.
using UnityEngine;

public abstract class SOmobileFX_Abstract : MonoBehaviour
{
    protected Transform singleTransform;

    protected virtual void Awake()
    {
        singleTransform = transform;
    }
}
