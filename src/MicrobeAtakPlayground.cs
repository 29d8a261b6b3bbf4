/*
 * Runs a mini-game where the player's microbe, moved by touch, meets microbes spawned on random
 * lanes. Start begins either a tutorial or an endless spawn loop and selects microbe 1 on the
 * photo card. The generation tween is shared: Generation and the tutorial replace it, and End
 * kills it, raises the static OnEnd event, then plays a graduation sequence before switching
 * scene.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using FenveFen;
using UnityEngine.UI;
using Spine.Unity;

public partial class MicrobeAtakPlayground : MonoBehaviour
{
    public static MicrobeAtakPlayground Instance;
    public List<Transform> lines;
    int currentLine=1;
    public Transform pointFoto;
    public Transform pointInfoCarte;
    public GameObject prefabMicroe;
    public float speed;
    /// <summary>
    /// Holds the current spawn or tutorial-check tween; it is killed before a replacement starts.
    /// </summary>
    Tween generation;
    public MainMicrobe mainMicrobe;
    public SkeletonAnimation microbeOfFoto;
    public SkeletonAnimation eyeOfFoto;
    float yMinPlacePos = -2.5f;
    float yMaxPlacePos = 3f;
    public Image indicator;
    public void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// With number 0 or below, selectNumMicrobe advances and wraps from 6 back to 1, so it cycles 1
    /// to 5; a positive number is used as given. Skins change only after the card has slid off to x
    /// = 12.
    /// </summary>
    public void ChangeMicrobe(int number = 0)
    {
        pointFoto.DOMoveX(12f, 0.2f).OnComplete(() =>
        {
            if (number <= 0)
            {
                selectNumMicrobe++;
                if (selectNumMicrobe == 6)
                {
                    selectNumMicrobe = 1;
                }
            }
            else
            {
                selectNumMicrobe = number;
            }
            microbeOfFoto.skeleton.SetSkin("microbe" + selectNumMicrobe.ToString());
            eyeOfFoto.skeleton.SetSkin("microbe" + selectNumMicrobe.ToString());
            // The card re-enters from above at a small scale, grows into the centre, punches, then
            // after 0.5 s shrinks to 60 and flies to pointInfoCarte.
            pointFoto.position = new Vector2(0f, 12f);
            pointFoto.localScale = new Vector2(30, 30);
            pointFoto.DOScale(new Vector2(70, 70), 0.3f).SetEase(Ease.OutQuint);
            pointFoto.DOMove(Vector2.zero, 0.3f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                pointFoto.DOPunchScale(Vector3.one * 80, 0.3f, vibrato: 3, elasticity: 1);

                pointFoto.DOScale(Vector2.one * 60f, 0.3f).SetDelay(0.5f);
                pointFoto.DOMove(pointInfoCarte.position, 0.3f).SetDelay(0.5f);
            });
        });
    }
    private bool finish = false;
    /// <summary>
    /// Spawns once every 1.5 s for countLoops loops, with -1 meaning endless; ticks while
    /// Time.timeScale is 0 spawn nothing.
    /// </summary>
    public void Generation(int countLoops, bool randomMicrobes = true, int numberMicrobe = 0)
    {
        TweenCallback t = () =>
        {
            if (Time.timeScale != 0)
            {
                int randPoint = UnityEngine.Random.Range(0, lines.Count);
                GameObject tmp = Instantiate(prefabMicroe, lines[randPoint].position, Quaternion.identity);
                // Range(1, 10) yields 1 to 9: values 6 to 9 spawn the selected microbe, and values
                // 1 to 5 spawn that number.
                int rand = UnityEngine.Random.Range(1, 10);
                int number;
                if (randomMicrobes == true)
                {
                    if (rand >= 6)
                    {
                        number = selectNumMicrobe;
                    }
                    else
                    {
                        number = rand;
                    }
                }
                else
                {
                    number = numberMicrobe;
                }
                tmp.GetComponent<MicrobeForMiniGame4>().Activate(speed, mainMicrobe.gameObject.transform, number);
            }
        };
        generation = DOVirtual.DelayedCall(1.5f, t).SetLoops(countLoops);
    }
    float currentPosition;
    /// <summary>
    /// Any indicator fill ends the tutorial and starts endless random spawning. Otherwise it spawns
    /// microbes 1 and 2 on lanes 0 and 3 (lines needs four or more entries), shows hints, and
    /// re-checks after speed seconds, the same time the spawns take to cross, repeating itself
    /// while unfilled.
    /// </summary>
    private void TutorialActivate()
    {
        if (indicator.fillAmount > 0)
        {
            generation.Kill();
            Generation(-1, true);
        }
        else
        {
            GameObject tmp;
            for (int i = 0; i < 2; i++)
            {
                tmp = Instantiate(prefabMicroe, lines[i * 3].position, Quaternion.identity);
                tmp.GetComponent<MicrobeForMiniGame4>().Activate(speed, mainMicrobe.gameObject.transform, 1 + i);
            }

            TutorialController.Instance.DestroyAllHelps();
            TutorialController.Instance.Swipe(Vector2.up * -2f, Vector2.up * 3f, true);
            TutorialController.Instance.HighlightTheObject(pointFoto.position, 0.9f, EnumeratorsType.PositionOnTheDcreen.Left, pointFoto);
            TweenCallback t = () =>
            {
                if (indicator.fillAmount > 0)
                {
                    TutorialController.Instance.DestroyAllHelps();
                    generation.Kill();
                    Generation(-1, true);
                }
                else
                {
                    TutorialActivate();
                }
            };
            generation = DOVirtual.DelayedCall(speed, t).SetLoops(1);
        }
    }
    int selectNumMicrobe;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("microbiologistCompleted",1);
       AudioController.PlayMusic("Loop 16 song");
        indicator.fillAmount = 0f;
        finish = false;
        control = true;
        // The microbe starts level with lane currentLine (index 1).
        mainMicrobe.transform.position = new Vector2(mainMicrobe.transform.position.x, lines[currentLine].position.y);
        // Both branches select microbe 1 on the card.
        if (TutorialController.Instance.HelperIsActive())
        {
            ChangeMicrobe(1);
            TutorialActivate();
        }
        else {


            Generation(-1);

        ChangeMicrobe(1);
        }
    }
    public void OnDisable()
    {
        EasyTouch.On_TouchDown -= OnTouchDown;
        EasyTouch.On_Swipe -= On_Swipe;
    }
    public void OnEnable()
    {
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_TouchDown += OnTouchDown;
    }
    void OnTouchDown(Gesture gesture)
    {
        if (control)
        {
            // Ignored once End clears control. The touch's world y is clamped to [-2.5, 3], so a
            // touch at y = 5 moves the microbe to 3 in 0.1 s; ending above 2 clears tutorial
            // hints.
            currentPosition = gesture.GetTouchToWorldPoint(gesture.position).y;
            currentPosition = Mathf.Clamp(currentPosition, yMinPlacePos, yMaxPlacePos);
            mainMicrobe.transform.DOMoveY(currentPosition, 0.1f).OnComplete(() =>
            {
                if (currentPosition > 2f)
                {
                    TutorialController.Instance.DestroyAllHelps();
                }
            });
        }
    }
    void On_Swipe(Gesture gesture)
    {
    }
    void OnTouchStart(Gesture gesture)
    {
        // Only layer-15 objects count, and only before finish; a touch within 0.6 units of lane
        // 0's height clears hints.
        if (gesture.pickedObject && finish == false && gesture.pickedObject.layer == 15)
        {
            if (Mathf.Abs(gesture.GetTouchToWorldPoint(gesture.position).y - lines[0].position.y) < 0.6f)
            {
                TutorialController.Instance.DestroyAllHelps();
            }
            mainMicrobe.MoveTo(gesture.GetTouchToWorldPoint(gesture.position).y);
        }
    }
    bool isSwipe = false;
    bool control = false;
    List<int> orderGeneration;
    public static Action OnEnd;
    int countAte = 0;
    public void End()
    {
        TutorialController.Instance.CurrentSceneTutorialEnd();

        // Spawning and input stop before OnEnd sends spawned microbes away.
        generation.Kill();
        control = false;
        finish = true;
        OnEnd.Invoke();
        // After 1 s the microbe recentres and the camera zooms and pans. When "Graduate" ends, the
        // switch to Laboratory waits for the value PlaySound returns for "hp-38", after storing 3
        // in NumberEndminiGame.
        mainMicrobe.transform.DOMoveY(0, 0.5f).SetDelay(1f).OnComplete(() =>
            {

                Camera.main.DOOrthoSize(3,1f);
                Camera.main.transform.DOMoveX(-4f,1.3f);
                mainMicrobe.GetAnimations.state.SetAnimation(0, "Graduate", false).End+=(e,d)=>{ mainMicrobe.GetAnimations.state.SetAnimation(1, "IdleGraduate", false);TweenCallback p = () =>
                {
                BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame,3);
                    SceneLoader.Instance.SwitchToScene(Scenes.Laboratory);
                };
                DOVirtual.DelayedCall(AudioController.PlaySound("hp-38"),p);};

            });
    }
    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    bool ValueInTheInterval(float a, float b, float value)
    {
        if (value >= a && value <= b)
        {
            return true;
        }
        return false;
    }
}
