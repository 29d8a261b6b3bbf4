/*
 * Animates an elevator ride: it starts a music loop and counts the shown floor number up from 1 to
 * 7 over six seconds. It then hides an indicator, shakes the camera, slides the door and loads the
 * ninth-floor scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;

public class ElevetorNumberTable : MonoBehaviour
{

    public Text number;
    public Transform cam;
    public GameObject ind;
    public Transform elevatorDoor;
        
    void UpdateNumber(float val)
    {
        // FloorToInt truncates, so 6.9 still shows 6 and 7 appears only at the tween's end value.
        number.text = Mathf.FloorToInt(val).ToString();
    }

    void FinishAnimation()
    {
        ind.SetActive(false);
        cam.DOPunchPosition(new Vector2(0, 0.3f), 1, 8).OnComplete(()=>{elevatorDoor.DOMoveX(23,1).SetEase(Ease.OutCirc).OnComplete(()=>{SceneLoader.Instance.SwitchToScene(Scenes.nineTh_floor);});});

    }

    void Start ()
    {
        AudioController.PlayMusic("Loop 26 song");
        DOVirtual.Float(1, 7, 6, UpdateNumber).SetEase(Ease.Linear).OnComplete(()=>{FinishAnimation();});
    }

    public void Skip()
    {
        // Jumps straight to the scene the animation would end on.
        SceneLoader.Instance.SwitchToScene(Scenes.nineTh_floor);

    }


}
