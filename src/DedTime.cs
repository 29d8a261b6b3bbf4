using UnityEngine;

/// <summary>
/// Destroys its own object after delay seconds, counted from Start.
/// </summary>
public class DedTime : MonoBehaviour
{
    public float delay;
	// Use this for initialization
	void Start ()
	{
	    Destroy(gameObject, delay);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
