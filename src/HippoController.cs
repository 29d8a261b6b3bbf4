/*
 * Controls the runner character in a lane-based corridor. It plays Spine animations and step
 * sounds, changes lanes on vertical swipes, and reacts to doors and obstacles found by a short
 * linecast each frame. Start begins an intro walk that starts the corridor and a tutorial swipe
 * hint, then starts running and enables control. control blocks swipes during collisions until
 * their animation or voice line ends, and isSwipe blocks them while a lane tween runs.
 * CorridorPlayground speed drops to 0 on a hit and returns to 3 afterwards.
 */
using Spine.Unity;
using UnityEngine;
using DG.Tweening;
using FenveFen;
using Spine;

public class HippoController : MonoBehaviour
{
    public SkeletonAnimation hipponAnimations;
    public Transform hippoTransform;
    public float[] corridorLines;
    /// <summary>
    /// This value indexes corridorLines. It starts at 3, and swipes keep it within 0 to 3, so the
    /// array needs at least four entries.
    /// </summary>
    private int currentLine = 3;
    private bool isSwipe;
    private bool control;
    public Transform target;
    public ParticleSystem fx;
    /// <summary>
    /// Holds the instance id of the last collider hit, so one object triggers only once while the
    /// linecast keeps touching it.
    /// </summary>
    private int idObstacle;

    public bool SetControl
    {
        set { control = value; }
    }

    public SkeletonAnimation GetAnimation
    {
        get { return hipponAnimations; }
    }

    #region void

    public void StartAnimation()
    {
        hippoTransform.DOMoveX(-5, 2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            CorridorPlayground.Instance.Go();
            TutorialController.Instance.Swipe(Vector2.up * -2, Vector2.up * 3, false);

            if (TutorialController.Instance.HelperIsActive())
            {
                // While the tutorial helper is active, time is frozen until an Up swipe sets
                // timeScale back to 1.
                Time.timeScale = 0;
            }
        });
    }

    public void Run()
    {
        hipponAnimations.state.SetAnimation(0, "Run", true);
    }

    private void OnEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.name == "StepR" || e.Data.name == "StepL")
            AudioController.PlaySound("Step");
        if (e.Data.name == "collision")
            AudioController.PlaySound("collisionPow");
    }

    public void CallTheElevator()
    {
        hipponAnimations.state.SetAnimation(0, "Click", false);
        // Idle2 is queued to loop after the one-shot Click animation.
        hipponAnimations.state.AddAnimation(0, "Idle2", true, 0);
    }

    public void Idle3()
    {
        hipponAnimations.state.SetAnimation(0, "Idle3", true);
    }
    #endregion void
    #region Mechanic
    public void OnDisable()
    {
        EasyTouch.On_Swipe -= On_Swipe;
        hipponAnimations.state.Event -= OnEvent;
    }

    public void OnEnable()
    {
        hipponAnimations.state.Event += OnEvent;
        EasyTouch.On_Swipe += On_Swipe;
    }

    void On_Swipe(Gesture gesture)
    {
        if (!isSwipe && control)
        {
            // Down moves to a higher lane index and Up to a lower one, and each move tweens y to
            // that lane over 0.3 s.
            if (gesture.swipe.ToString() == "Down" && currentLine < 3)
            {
                TutorialController.Instance.DestroyAllHelps();
                isSwipe = true;
                currentLine++;              
                // A zero-duration DOMoveZ sets depth at once; lane 3 gives z = -4.1.
                gameObject.transform.DOMoveZ((currentLine+1.1f)*-1,0);
                gameObject.transform.DOMoveY(corridorLines[currentLine], 0.3f).OnComplete(
                    () =>
                    {
                        isSwipe = false;
                    });
            }
                
            if (gesture.swipe.ToString() == "Up" && currentLine > 0)
            {
                // This resumes time frozen by the tutorial pause, so the lane tween can run.
                Time.timeScale = 1;
                TutorialController.Instance.DestroyAllHelps();             
                currentLine--;
                // Lane 2 gives z = (2 + 1) * -1.1 = -3.3.
                gameObject.transform.DOMoveZ((currentLine + 1) * -1.1f, 0);
                isSwipe = true;
                gameObject.transform.DOMoveY(corridorLines[currentLine], 0.3f).OnComplete(
                    () =>
                    {
                        isSwipe = false;
                    });
            }
        }
    }

    void Start()
    {
        StartAnimation();
        AudioController.PlaySound("NOISE", true);
        isSwipe = false;
        Run();
        control = true;
    }

    public void Collision(GameObject subject, Obstacle hit = null)
    {
        switch (subject.tag)
        {
            case "door":
            case "subject":
                CorridorPlayground.Instance.SetSpeed = 0;
                fx.Play();
                control = false;
                // Collision loops, and Run is queued behind it. When the Collision entry ends, its
                // End handler restores control and speed 3.
                hipponAnimations.state.SetAnimation(0, "Collision", true).End +=
                    (a, b) =>
                    {
                        control = true;
                        CorridorPlayground.Instance.SetSpeed = 3;
                    };
                hipponAnimations.state.AddAnimation(0, "Run", true, 0);
                break;
            case "patient":
                control = false;
                CorridorPlayground.Instance.SetSpeed = 0;
                if(subject)
                {
                    // The current x is saved so the character can return there after stepping to
                    // 1.7 units left of the patient.
                    float xPos = gameObject.transform.position.x;
                    gameObject.transform.DOMoveX(subject.transform.position.x - 1.7f, 0.2f).SetEase(Ease.Linear).
                    OnComplete(() =>
                    {
                        hipponAnimations.state.SetAnimation(0, "Say", true);
                        // The integer Random.Range excludes its maximum, so hp-40, hp-41 or hp-42
                        // plays. The value PlaySound returns is used as the delay, and the final
                        // true makes the delay ignore timeScale.
                        DOVirtual.DelayedCall(AudioController.PlaySound("hp-" + Random.Range(40, 43)), () =>
                        {
                            hipponAnimations.state.SetAnimation(0, "Run", true);
                            CorridorPlayground.Instance.SetSpeed = 3;
                            gameObject.transform.DOMoveX(xPos, 0.5f);
                            control = true;
                            // The obstacle is released only when one was passed in.
                            if (hit!=null)
                                hit.Go();
                        },true);
                    });
                }
                break;
        }
    }
    #endregion Mechanic


    // Update is called once per frame
    private void Update()
    {
        // raycast за 2D версии - RaycastHit2D
        RaycastHit2D hit = Physics2D.Linecast(target.position, new Vector2(0.1f, target.position.y));

        // если хит не пустой и объект с которым мы столкнулись не является тем же, с которым мы уже сталкивались, и расстояние до объекта меньше 0.1
        if (hit && (idObstacle != hit.collider.gameObject.GetInstanceID()) && hit.distance < 0.1f)
        {
            // Ставим id объекту с которым мы сейчас столкнулись, чтобы на следующих шагах он не отобылась 

            idObstacle = hit.collider.gameObject.GetInstanceID();

            // Смотрим по тэгам на какие объекты мы налетели
            switch (hit.collider.gameObject.tag)
            {
                // Если это дверь то проигрываем анимацию ее закрытия
                case "door":
                    DoorController doorController = hit.collider.gameObject.GetComponent<DoorController>();
                    // Only an open door counts as a hit. It is closed and the collision is handled
                    // together, while a closed door is passed through.
                    if (doorController.IsOpen)
                    {
                        doorController.Close();
                        Collision(hit.collider.gameObject);
                    }
                    break;
                // Если это препятствие то проигрываем его анимацию
                case "patient":
                case "subject":
                    // The component is used without a check, so every collider tagged patient or
                    // subject needs an Obstacle.
                    Obstacle obstacle = hit.collider.gameObject.GetComponent<Obstacle>();
                    obstacle.Collision();
                    Collision(hit.collider.gameObject, obstacle);
                    break;
            }
        }
        
    }
}
