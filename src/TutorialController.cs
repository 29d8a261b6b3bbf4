/*
 * Shows tutorial hints for the scene SceneLoader is targeting until that scene's tutorial is
 * marked ended. The ended scene ids are kept in a list and saved to and loaded from PlayerPrefs.
 * Every hint method checks that list, spawns finger or arrow objects, and loops DOTween animations
 * on them. Spawned hints are tracked in helpObjects so they can be destroyed together.
 * Interstitial ad events and app pauses are passed to PauseManager.
 */
using System.Collections.Generic;
using FenveFen;
using UnityEngine;
using DG.Tweening;

public class TutorialController : MonoBehaviour 
{
    //Singleton
    public static TutorialController Instance;

    public bool helperIsActive;
    public GameObject fingerPrefab;
    public GameObject arrowPrefab;
    public GameObject arrow;

    public List<GameObject> helpObjects;
    public List<Tweener> helpTweens;
    public List<int> tutorialEnded;


    #region getters

    public bool HelperIsActive()
    {
        // True while the target scene's numeric id is absent from tutorialEnded.
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
            return true;
        else
            return false;
    }

    #endregion

    //Save and load tutorial sceenes
    #region Save and load func

    public void Awake()
    {
        Instance = this;
    }

    void SaveResult()
    {
        for (int i = 0; i < tutorialEnded.Count; i++)
        {
            // The key holds the id as its own value; scene 3 is stored under key "Scene3" with
            // value 3.
            PlayerPrefs.SetInt("Scene" + tutorialEnded [i], tutorialEnded[i]);
        }
    }

    void LoadResult()
    {
        // Only keys Scene0 through Scene19 are probed, so ids of 20 or more are not reloaded.
        for (int i = 0; i < 20; i++)
        {
            if (PlayerPrefs.HasKey("Scene" + i))
            {
                tutorialEnded.Add(PlayerPrefs.GetInt("Scene" + i));
            }
        }
    }

    #endregion

    public void CurrentSceneStartTutorial () {}

    public void Start()
    {
        // The list is rebuilt here, so any entries set in the inspector are replaced by the saved
        // ones.
        tutorialEnded = new List<int>();
        LoadResult ();
    }
        
    public void CurrentSceneTutorialEnd()
    {
        // The scene is marked before saving so that the save includes it.
        CurrentSceneEndTutorial();
        SaveResult();
    }

    public void CurrentSceneEndTutorial()
    {
        // The Contains check keeps ids from being duplicated.
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
            tutorialEnded.Add((int)SceneLoader.Instance.GetTargetScene());
    }

    #region help creator func

    GameObject CreateTutorialObject(GameObject prefab, Vector2 position, Vector3 angle = default(Vector3))
    {
        GameObject helpObject = null;

        // Returns null when the target scene's tutorial has ended; otherwise the clone is tracked
        // for DestroyAllHelps.
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
        {
            helpObject = Instantiate(prefab, position, Quaternion.identity);
            helpObjects.Add(helpObject);
        }

        return helpObject;
    }

    public void DestroyAllHelps()
    {
        // Destroyed entries test false through Unity's object check and are skipped.
        for (int i = 0; i < helpObjects.Count; i++)
            if (helpObjects [i])
                Destroy(helpObjects[i]);
        helpObjects.Clear ();
    }

    public void DestroyByIndex(int index)
    {
        // The entry stays in the list; DestroyAllHelps later skips it once destroyed.
        Destroy(helpObjects[index]);
    }

    #endregion

    #region Different help tipes

    //Highlight a object with helping arrow
    public void HighlightTheObject(Vector2 point, float distanceToThePoint, EnumeratorsType.PositionOnTheDcreen positionOnTheScreen,Transform parent = null)
    {
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
        {
            // Each enum step is 45 degrees, so a value of 2 gives 90.
            float angle = 45 * (int)positionOnTheScreen;

            Transform rotor = CreateTutorialObject(arrowPrefab, point, Vector3.forward * angle).transform;

            if (rotor != null)
            {
                if (parent != null)
                    rotor.parent = parent;

                Transform arrow = rotor.GetChild(0);
                // The arrow child is pulled left of the point by distanceToThePoint before
                // rotation and measuring.
                arrow.position -= Vector3.right * distanceToThePoint;

                rotor.DORotate(Vector3.forward * angle, 0);
                float result = Vector2.Distance(arrow.position, point);
                // The endlessly restarting move shifts local X by the measured distance minus
                // distanceToThePoint.
                arrow.DOLocalMoveX(arrow.localPosition.x + result - distanceToThePoint, 1).SetLoops(-1);
            }
        }
    }

    //For swipe func methods only uses Vector2
    public void Swipe(Vector2 a, Vector2 b, bool useArrow = false)
    {
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
        {
            Transform finger = CreateTutorialObject(fingerPrefab, a).transform;

            Transform arrow;

            if (useArrow)
            {
                // Uses the arrow field, not arrowPrefab, placed half a unit above a.
                arrow = CreateTutorialObject(this.arrow, a + new Vector2(0,0.5f)).transform;

                arrow.localScale = Vector3.zero;

                // Grows from zero to (2,5) over two seconds and restarts endlessly.
                arrow.DOScale(new Vector2(2, 5), 2).SetLoops(-1);
            }


            if (finger != null)
                finger.DOMove(b, 2).SetLoops(-1);
        }
    }

    public void Swipe(Vector2 a, Transform b)
    {
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
        {
            Transform finger = CreateTutorialObject(fingerPrefab, a).transform;
            if (finger != null)
                DOVirtual.DelayedCall(1.6f, () => 
                {
                    finger.DOMove(b.position, 1.5f).OnComplete(() => { finger.position = a; });
                }, true).SetEase(Ease.Linear).SetLoops(-1).SetLink(finger.gameObject);
        }
    }

    public void Swipe(Transform a, Transform b)
    {
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
        {
            Transform finger = CreateTutorialObject(fingerPrefab, a.position).transform;
            if (finger != null)
                DOVirtual.DelayedCall(1.6f, () => { finger.DOMove(b.position, 1.5f).
                        OnComplete(() => { finger.position = a.position; }); }, true).SetEase(Ease.Linear).SetLoops(-1).SetLink(finger.gameObject);
        }
    }

    public Transform TapToPoint(Vector2 point, Transform parent = null)
    {
        if (!tutorialEnded.Contains((int)SceneLoader.Instance.GetTargetScene()))
        {
            float pauseBetweenStep = 0.7f;

            Transform finger = CreateTutorialObject(fingerPrefab, point).transform;
            if (finger != null)
            {
                // Repeats a shrink pulse on the finger to mimic a tap.
                finger.DOPunchScale(new Vector2(-0.2f, -0.2f), 1, 1, 1).SetLoops(-1);

                if (parent != null)
                    finger.parent = parent;

            }

            // Returns the finger so callers can move or remove it, or null once the tutorial has
            // ended.
            return finger;
        }
        else
            return null;
    }

    #endregion

    public void OnApplicationPause(bool pause)
    {

        // The app going to the background pauses through PauseManager, and returning resumes.
        if(pause)
            PauseManager.Pause(false);
        else
            PauseManager.Resume(false);
    }

    void HandleInterstitialShown()
    {
        // A shown interstitial is treated like the app pausing, and closing it like resuming.
        OnApplicationPause (true);
    }

    void HandleInterstitialClosed()
    {
        OnApplicationPause (false);
    }

    public void OnDisable()
    {

        // Unsubscribing here matches OnEnable, so events never reach a disabled controller.
        ManagerGoogle.OnInterstitialShown -= HandleInterstitialShown;

        ManagerGoogle.OnInterstitialClosed -= HandleInterstitialClosed;
    }
        
	public void OnEnable()
	{

		ManagerGoogle.OnInterstitialShown += HandleInterstitialShown;

		ManagerGoogle.OnInterstitialClosed += HandleInterstitialClosed;
	}
}
