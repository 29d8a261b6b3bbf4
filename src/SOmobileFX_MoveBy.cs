using UnityEngine;

/// <summary>
/// Moves the object every frame by moveby units per second, so speed does not depend on frame rate.
/// </summary>
public class SOmobileFX_MoveBy : SOmobileFX_Abstract{  
  	public Vector3 moveby;
    // Update is called once per frame
    void Update () {
        singleTransform.Translate(moveby * Time.deltaTime);
    }
}
