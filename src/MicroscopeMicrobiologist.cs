using System;
using DG.Tweening;
using FenveFen;
using UnityEngine;

/// <summary>
/// Microbiologist protection: bacteria bounce round the microbe and are eaten when they reach it,
/// tapped treats are fed to it. When the round's time is over the rest are pulled in, then the
/// attack game follows.
/// </summary>
public class MicroscopeMicrobiologist : MonoBehaviour
{
    public static MicroscopeMicrobiologist Instance;
    public static event Action TimeIsOver;
    public static event Action OnCompleted;

    public MainMicrobe mainMicrobe;
    public GameObject prefabBacteria;
    public Transform[] generationPoints;
    public GameObject prefabTortik;
    public Transform[] treatPoints;
    public float intervalGen = 1.5f;
    public float speed = 2f;
    public float roundTime = 30f;
    Tween generation;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        AudioController.PlayMusic("Loop 16 song");
        AudioController.PlaySound("hp-30");

        // Skips spawning while the game is paused through timeScale 0.
        generation = DOVirtual.DelayedCall(intervalGen, () =>
        {
            if (Time.timeScale != 0)
            {
                Transform point = generationPoints[UnityEngine.Random.Range(0, generationPoints.Length)];
                GameObject tmp = Instantiate(prefabBacteria, point.position, Quaternion.identity);
                tmp.GetComponent<PhisicsBacteria>().Activate(mainMicrobe.transform.position, speed, point.position, mainMicrobe.transform);
            }
        }).SetLoops(-1);

        for (int i = 0; i < treatPoints.Length; i++)
        {
            Instantiate(prefabTortik, treatPoints[i].position, Quaternion.identity);
        }
        TutorialController.Instance.TapToPoint(treatPoints[0].position);

        DOVirtual.DelayedCall(roundTime, TimeOver);
    }

    public void FeedMicrobe(GameObject treat)
    {
        TutorialController.Instance.DestroyAllHelps();
        treat.transform.DOMove(mainMicrobe.GetHeadCenter, 0.3f).OnComplete(() =>
        {
            Destroy(treat);
        });
        mainMicrobe.Eats();
    }

    public void ConsumeMicrobe(Transform bacterium)
    {
        mainMicrobe.Eats(true);
    }

    /// <summary>
    /// Spawning stops and the bacteria left are pulled in; two seconds later the treats left go
    /// and the attack game follows the voice line.
    /// </summary>
    void TimeOver()
    {
        generation.Kill();
        if (TimeIsOver != null)
        {
            TimeIsOver();
        }
        DOVirtual.DelayedCall(2f, () =>
        {
            if (OnCompleted != null)
            {
                OnCompleted();
            }
            TutorialController.Instance.CurrentSceneTutorialEnd();
            DOVirtual.DelayedCall(AudioController.PlaySound("hp-31"), () =>
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Microscope_microbiologist_attack);
            });
        });
    }
}
