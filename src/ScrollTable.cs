using UnityEngine;

public class ScrollTable : MonoBehaviour {
    /// <summary>
    /// Any scroll change clears every tutorial hint currently on screen.
    /// </summary>
    public void ChangValueScroll(){
        TutorialController.Instance.DestroyAllHelps();
    }
	// Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
    void Update () {
		
	}
}
