using UnityEngine;

/// <summary>
/// Holds no behaviour; Start and Update have empty bodies.
/// </summary>
public class SkipLaboratory : MonoBehaviour {
	
	// Use this for initialization
    void Start () {
		
	}
	

    void Update () {
		
	}
}
