/*
 * Drives the cleaning screen. It sets the mask camera to reveal the image once 90 percent is
 * cleared and pumps it every frame. When the image is fully shown, it starts one four-second timer
 * that sets finish.
 */
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class Cleaning : MonoBehaviour
{
    public static Cleaning Instance;

    public Sprite [] levelSprite;
    public int level;
    public GameObject prefabEfectsFinish2;

    private GameObject obEfects;
    private GameObject obEfects2;
    private GameObject finishEfects;
    
    private bool finish;
    private bool animating;

    private void Awake ()
    {
        Instance = this;
        // Integer Random.Range excludes its maximum, so level is 0 to 19.
        level = Random.Range (0, 20);
    }

    void Start () 
    {
        MaskCamera.Instance.Init ();
		MaskCamera.Instance.SetPercentToShow(0.9f);
        animating = false;
        finish = false;
	}
        

    void Animating ()
    {
        animating = true;
        DOVirtual.DelayedCall (4.0f, delegate {
            finish = true;
        });
    }

    public void NextLevel ()
    {
        
    }

	void Update () 
    {
        MaskCamera.Instance.Process ();

        if (MaskCamera.Instance.IsImageShown && !animating) {
            Animating ();
        }
    }
}
