/*
 * Runs the microscope scene, where the player holds the ring over a randomly chosen bad microbe to
 * photograph it. Start applies the stored difficulty, starts the tutorial, music and an intro
 * voice line, and picks the microbe index shared by the photo, the microbe and the buffer.
 * StartDelighting fills the ring and takes the photo when it is full, and StopAndClearDelighting
 * resets it. TakeAPhoto animates the snapshot before loading the test-tube scene.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.UI;
using EnumeratorsType;
using DG.Tweening;

public class MicroscopePlayground : MonoBehaviour {
    public static MicroscopePlayground Instance;
    public Transform centerScreen;
    public Image ringDelight;
	private bool delight = false;
	private Tween delightTween;
    public GameObject flash;
    private int numberBadMicrobe;
    public Microbe badMicrobe;
    public FotoBadMicrobe foto;
    private bool playVoice;
	public GameMod gameMode;
	private bool fotoTaken=false;

	public Vector2 PointCenter { get { return centerScreen.position; } }

	public Image GetRingDelight
	{
		get { return ringDelight; }
	}

	public bool SetDelight
    {
        set
        {
            delight = value;
        }
    }

    public void Awake()
    {
        Instance = this;
    }
    public Transform ring;

    public void TakeAPhoto()
    {
		TutorialController.Instance.CurrentSceneTutorialEnd();
		fotoTaken = true;
		flash.SetActive(true);
        ringDelight.gameObject.SetActive(false);
        foto.gameObject.transform.localScale = (new Vector2(2f, 2f));
        // After 0.8 s the 2x photo moves to the origin in 0.5 s and the flash turns off. It then
        // shrinks back in 0.3 s, waits 0.3 s and flies to (5, 3.2) in 1 s. The scene switches
        // after the delay returned for the voice line.
        foto.gameObject.transform.DOMove(Vector2.zero, 0.5f).SetDelay(0.8f).SetEase(Ease.InOutSine).OnComplete(() =>
        {
            foto.gameObject.transform.DOScale(Vector2.one, 0.3f).OnComplete(() =>
            {
                foto.gameObject.transform.DOMove(new Vector2(5f,3.2f),1f).SetDelay(0.3f).OnComplete(() => {
                    DOVirtual.DelayedCall(AudioController.PlaySound("hp-9"), () =>
                    {
                        SceneLoader.Instance.SwitchToScene(Scenes.TableWithTestTubes);
                    });
                });
            });
            flash.SetActive(false);
        });
    }

	/// <summary>
	/// playVoice blocks the prompt while another voice line is still playing; once the photo is
	/// taken the flag stays set, so no prompt plays again.
	/// </summary>
	public void StartDelighting()
	{
		TutorialController.Instance.DestroyAllHelps();
		if (!playVoice)
		{
			playVoice = true;
			if (!fotoTaken)
			{
				// PlaySound's return value is used as the delay, so playVoice is released after
				// that many seconds.
				DOVirtual.DelayedCall(AudioController.PlaySound("hp-8"), () =>
				{
					playVoice = false;
				});
			}
		}
		// A linear fill to 1 over 10 seconds, which only reaches TakeAPhoto if
		// StopAndClearDelighting has not killed it first.
		delightTween = ringDelight.DOFillAmount(1, 10).SetEase(Ease.Linear).OnComplete(() =>
		{
			TakeAPhoto();
		});
	}

	public void StopAndClearDelighting()
	{
		// Zeroing the fill means the next StartDelighting needs the full ten seconds again.
		ringDelight.fillAmount = 0;
		delightTween.Kill();
	}

	// Use this for initialization
	void Start()
    {
		if (BufferManager.GetVar(BufferManager.Vars.GameMode) != null)
		{
			// The stored value is unboxed as an int before the enum cast; without a stored value
			// the mode set in the inspector stays.
			gameMode=(GameMod)(int)(BufferManager.GetVar(BufferManager.Vars.GameMode));
		}
		// Modes other than easy and hard leave the ring scale and detection radius unchanged.
		if (gameMode.ToString() == "easy")
		{
			ring.localScale = new Vector3(2.1f,2.1f,2.1f);
			badMicrobe.radiusDetected = 2.5f;
		}
		if (gameMode.ToString() == "hard")
		{
			ring.localScale = Vector3.one * 2f;
			badMicrobe.radiusDetected = 1.5f;
		}
		TutorialController.Instance.Swipe (centerScreen, badMicrobe.transform);
		AudioController.PlayMusic("Loop 6 song");
		playVoice = true;
        DOVirtual.DelayedCall(AudioController.PlaySound(new string[] { "hp-7", "hp-59", "hp-60"}), () =>
        {
            playVoice = false;
        }).SetEase(Ease.Linear);

        // Integer Random.Range excludes the upper bound, so the index is 0 to 4. The photo and
        // buffer get it as is, while the microbe gets it plus one, 1 to 5.
        numberBadMicrobe = Random.Range(0, 5);
        foto.Init(numberBadMicrobe);
        BufferManager.SetVar(BufferManager.Vars.NumberWantedMicrobe, numberBadMicrobe);
        badMicrobe.InitBadMicrobe(numberBadMicrobe+1);

        ringDelight.fillAmount = 0;
        delight = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
