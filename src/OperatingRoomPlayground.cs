using DG.Tweening;
using FenveFen;
using UnityEngine;

/// <summary>
/// Operating room: the organs are marked one by one; a tap on the marked organ zooms in and opens
/// the tray, and the patch that fits its hole covers it. Every organ patched wins.
/// </summary>
public class OperatingRoomPlayground : MonoBehaviour
{
    public static OperatingRoomPlayground Instance;
    public InternalOrgan[] organs;
    public GameObject tray;
    const float zoomTime = 0.5f;
    int currentOrgan;
    HoleOfOrgane selectHole;
    Vector3 startPosition;
    float startSize;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The stored mode's name ("easy", "hard"), or null when none is stored.
    /// </summary>
    public string GameMod
    {
        get
        {
            if (BufferManager.GetVar(BufferManager.Vars.GameMode) == null)
            {
                return null;
            }
            return ((EnumeratorsType.GameMod)(int)BufferManager.GetVar(BufferManager.Vars.GameMode)).ToString();
        }
    }

    void Start()
    {
        AudioController.PlayMusic("Loop 29 song");
        startPosition = Camera.main.transform.position;
        startSize = Camera.main.orthographicSize;
        tray.SetActive(false);
        currentOrgan = 0;
        selectHole = organs[currentOrgan].Activate();
    }

    public void ZoomToOrgan(Vector2 position, float size)
    {
        Zoom(new Vector3(position.x, position.y, startPosition.z), size);
        tray.SetActive(true);
    }

    void Zoom(Vector3 position, float size)
    {
        Camera.main.transform.DOMove(position, zoomTime);
        Camera.main.DOOrthoSize(size, zoomTime);
    }

    public void SelectionPatch(int number, Vector3 position, GameObject button)
    {
        if (number != selectHole.Number)
        {
            AudioController.PlaySound("wrong");
            return;
        }
        selectHole.gameObject.SetActive(false);
        organs[currentOrgan].DeactivateMarker();
        tray.SetActive(false);
        Zoom(startPosition, startSize);
        currentOrgan++;
        if (currentOrgan < organs.Length)
        {
            selectHole = organs[currentOrgan].Activate();
        }
        else
        {
            TutorialController.Instance.CurrentSceneTutorialEnd();
            DOVirtual.DelayedCall(AudioController.PlaySound("hp-24"), () =>
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Office);
            });
        }
    }

    public void CancelChoice()
    {
        tray.SetActive(false);
        Zoom(startPosition, startSize);
        organs[currentOrgan].isSelect = true;
    }

    public void ScrMsg(string message)
    {
        print(message);
    }
}
