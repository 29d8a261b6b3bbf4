/*
 * Runs a timed laser mini-game that defends one randomly chosen organ. Start applies the game
 * mode, starts a 45-second timer, picks the organ in Init and starts a repeating spawn of microbes
 * aimed at the organ's pivot, while each touch fires the laser at the touched point. MicrobeAttak
 * drains the ring indicator. When the ring empties, spawning stops, the timer halts and the crane
 * takes the organ until Resume refills the ring and restarts both. Win stops spawning and returns
 * to Office after a voice line.
 */
using System;
using DG.Tweening;
using FenveFen;
using FenveFen.UI;
using UnityEngine;
using UnityEngine.UI;
using EnumeratorsType;
using Random = UnityEngine.Random;

public class LaserAttak : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is assigned before other components' Start methods run.
    /// </summary>
    public static LaserAttak Instance;
        
    public LaserController laser;
    public Transform[] setGenerationPoints;
    public OrganFromBigScanner[] organs;
    private OrganFromBigScanner selectOrgan;
    public GameObject prefabOrgan;
    public float intervalGen = 2;
    private Tween generation;
    public Image ringIndicator;
    public Timer timer;
    public Crane crane;
    public Transform parentObjectOrgans;
    private float speed = 10;
    private bool replacementOn;
    private bool win;

    public GameMod gameMode;

    public void Awake()
    {
        Instance = this;
    }

    public bool GetIsWin
    {
        get { return win;}
    }
    
    public bool GetReplacementOn
    {
        get { return replacementOn; }
    }

    public Transform GetParentOrgans
    {
        get { return parentObjectOrgans; }
    }

    public Vector2 GetPositionSelectOrgan
    {
        get { return selectOrgan.GetPivot; }
    }

    public OrganFromBigScanner GetSelectOrgan
    {
        get { return selectOrgan; }
    }

    public void Init()
    {
        // Random.Range with int bounds excludes the upper bound, so any element of organs can be
        // picked; the array must not be empty.
        selectOrgan = organs[Random.Range(0, organs.Length)];
        ringIndicator.gameObject.transform.position = selectOrgan.GetPivot;
        selectOrgan.Activate();
    }

    void Start()
    {

        if (BufferManager.GetVar(BufferManager.Vars.GameMode) != null)
            gameMode = (GameMod) (int) BufferManager.GetVar(BufferManager.Vars.GameMode);


        // Hard mode passes a lower speed value to each microbe and halves the spawn interval;
        // other modes keep the current values.
        if (gameMode.ToString() == "easy")
        {
            speed = 10;
            intervalGen = 2;
        }

        if (gameMode.ToString() == "hard")
        {
            speed = 8;
            intervalGen = 1;
        }
            
        AudioController.PlaySound("hp-26");
        AudioController.PlayMusic("Loop 28 song");
        win = false;
        replacementOn = false;
        selectOrgan = null;
        ringIndicator.fillAmount = 1;
        timer.StartTimer(45);

        // Init must run here, after selectOrgan is cleared and before Generation and the highlight
        // below, which both read selectOrgan.
        Init();
        Generation();

        TutorialController.Instance.HighlightTheObject(timer.transform.position, 1.2f, PositionOnTheDcreen.Top_Left);
        TutorialController.Instance.HighlightTheObject(selectOrgan.transform.position, 1f, PositionOnTheDcreen.Bottom_Right);
    }

    public void MicrobeAttak()
    {
        // Each hit tweens the fill down by 0.1 from its current value, so a full ring takes ten
        // hits; the empty check runs only when the tween completes.
        ringIndicator.DOFillAmount(ringIndicator.fillAmount - 0.1f, 0.1f).SetEase(Ease.InOutBack).OnComplete(delegate
        {
            if (ringIndicator.fillAmount <= 0)
            {
                generation.Kill();
                RestartGame();
            }
        });
        // Activates one of children 0 to 6, so the organ needs at least seven children.
        selectOrgan.transform.GetChild(Random.Range(0, 7)).gameObject.SetActive(true);
    }

    private void RestartGame()
    {
        AudioController.PlaySound("hp-27");
        timer.StopTimer();
        crane.TakeOrgan(selectOrgan.GetPivot);
        // Stays true until Resume clears it.
        replacementOn = true;
    }

    public void Resume()
    {
        replacementOn = false;
        ringIndicator.DOFillAmount(1, 0.5f);
        Generation();
        timer.Restart();
    }

    public void Generation()
    {
        // SetLoops(-1) repeats the delayed call without end, spawning one microbe every
        // intervalGen seconds until the tween is killed. The timeScale check skips spawns while
        // the game is paused.
        generation = DOVirtual.DelayedCall(intervalGen, delegate
        {
            if (Time.timeScale != 0)
            {
                int i = Random.Range(0, setGenerationPoints.Length);
                GameObject tmpMicrobe =
                    Instantiate(prefabOrgan, setGenerationPoints[i].position, Quaternion.identity);
                tmpMicrobe.GetComponent<MicrobeFromBigMicroscope>().Activate(selectOrgan.GetPivot, speed, setGenerationPoints[i].position);
            }
        }).SetLoops(-1);
    }

    void Update()
    {
    }

    public void OnDisable()
    {
        // Unsubscribing here pairs with OnEnable, so a disabled object receives no touch events.
        EasyTouch.On_TouchStart -= OnTouchStart;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }

    public void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    void OnTouchStart(Gesture gesture)
    {
        laser.Shot(gesture.GetTouchToWorldPoint(gesture.position));
    }

    void OnTouchUp(Gesture gesture)
    {
    }

    public void Win()
    {
        TutorialController.Instance.CurrentSceneTutorialEnd();
        ringIndicator.DOFillAmount(1, 0.5f);
        generation.Kill();
        win = true;

        selectOrgan.Reset();
        DOVirtual.DelayedCall(AudioController.PlaySound("hp-28"), delegate
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Office);
        });
    }
}
