/*
 * Plays the office intro, then sends the player either to the corridor or to a purchase panel.
 * Start detects a first visit through the buffer and runs PlayStartAnimation. That method restores
 * the mini-game index, publishes the selected mini-game, and chains Spine animations and voice
 * lines through completion callbacks. Skip jumps straight to the same corridor-or-purchase
 * decision.
 */
using DG.Tweening;
using FenveFen;
using Spine;
using Spine.Unity;
using UnityEngine;

public class OfficePlaygroundController : MonoBehaviour
{
	public static OfficePlaygroundController Instance;
	public SkeletonAnimation mainAnimation;
	public string[] startingReplica;
	public int selectMiniGameNumber;
	public int[] orderMiniGame;
	private int numberCurrentGame;
	public int SetNumberCurrentGame
	{
	set{ numberCurrentGame = value;}
	}
    public PanelPause buyTable;

    private bool firstStart;
    private bool subscribed_rateus;

    public bool UnblockCorridor()
    {
        // Returns false only when AdMob is enabled and the corridorCompleted key is saved; in
        // every other case the corridor opens.
        if (ManagerGoogle.Instance.IsAdmobEnabled())
        {
            if (!PlayerPrefs.HasKey("corridorCompleted"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    // Use this for initialization
    public void Awake()
	{
		Instance = this;
	}

    void PlayStartAnimation()
    {
        if (BufferManager.GetVar(BufferManager.Vars.numberNextMinigame) != null)
        {
            // A stored index overrides the inspector value. It is written back so the buffer holds
            // one, and it must lie within orderMiniGame.
            numberCurrentGame = (int)BufferManager.GetVar(BufferManager.Vars.numberNextMinigame);
        }

        BufferManager.SetVar(BufferManager.Vars.numberNextMinigame, numberCurrentGame);
        BufferManager.SetVar(BufferManager.Vars.NumberMiniGameSelected, orderMiniGame[numberCurrentGame]);
        AudioController.PlayMusic("Loop 26 song");
        mainAnimation.state.SetAnimation(0, "Idle", false);
        mainAnimation.state.AddAnimation(0, "SayCycle", true, 0);
        BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, -1);
        float delay = 0;

        // Only a first visit waits for the starting replica; later visits start the phone call
        // after a zero delay.
        if (firstStart)
        {
            delay = AudioController.PlaySound(startingReplica, 0.6f);
        }
        DOVirtual.DelayedCall(delay, () =>
        {
            mainAnimation.state.SetAnimation(0, "SayCyclePhone", false);
            AudioController.PlaySound("call");
            // The End handler on the queued SayCyclePhone2 entry continues the chain. The call
            // loops on track 1 while hp-4 plays, and the end of Walk decides the destination.
            mainAnimation.state.AddAnimation(0, "SayCyclePhone2", false, 0).End += (x, y) =>
            {
                mainAnimation.state.SetAnimation(1, "SayCyclePhone3", true);
                DOVirtual.DelayedCall(AudioController.PlaySound("hp-4"), () =>
                {
                    AudioController.PlaySound("tubeDwn");
                    mainAnimation.state.SetAnimation(1, "SayCyclePhone4", false);
                    AudioController.PlaySound("stepOffice");
                    mainAnimation.state.AddAnimation(1, "Walk", false, 0).End +=
                    (d, e) =>
                    {
                        if (UnblockCorridor())
                        {
                            SceneLoader.Instance.SwitchToScene(Scenes.Corridor);
                        }
                        else
                        {
                            buyTable.OpenSettingsPannel();
                            AudioController.PlaySound("buy_full_male");
                        }
                    };
                });
            };
        });
    }

    // Use this for initialization
    void Start()
	{
		// The flag is read before it is written, so only a load that finds no FirstStart value
		// counts as the first start.
		firstStart = BufferManager.GetVar(BufferManager.Vars.FirstStart) == null;
        BufferManager.SetVar(BufferManager.Vars.FirstStart, true);
        PlayStartAnimation();
    }

    public void Skip()
    {
        if (UnblockCorridor())
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Corridor);
        }
        else
        {
            buyTable.OpenSettingsPannel();
            AudioController.PlaySound("buy_full_male");
        }
    }

    void OnComplete()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
