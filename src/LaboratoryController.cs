/*
 * Drives the laboratory hub scene as a chain of Spine animation, voice-line and scene-switch
 * callbacks. Start reads shared BufferManager values to choose between a hand-off into the
 * selected mini-game (when the ended marker is -1) and a results sequence after mini-game 0 or 3.
 * It then stores which game comes next. Each sequence moves on only through animation End events
 * and DOVirtual delays, and ends in a SceneLoader switch. Skip jumps straight to the scene the
 * current sequence would reach. NumberAnalyzis written here is read back by TableWithMicroscope.
 */
using System;
using DG.Tweening;
using FenveFen;
using FenveFen.UI;
using Spine;
using Spine.Unity;
using UnityEngine;
using AnimationState = Spine.AnimationState;
using Random = UnityEngine.Random;


public class LaboratoryController : MonoBehaviour
{
    public SkeletonAnimation hippoAnimation, personageAnimation;
    /// <summary>
    /// Index 0 to 3 of the selected mini-game, read from the buffer in Start; it stays 0 when
    /// nothing was stored.
    /// </summary>
    private int numberMiniGameSelection;
    /// <summary>
    /// Index into nameAnalyzis, drawn in StartFirstMiniGame; the same index later picks the table
    /// animation in TableWithMicroscope.
    /// </summary>
    public int numberAnalyzes;
    /// <summary>
    /// Attachment names of the three analysis samples, filled in Start before any sequence reads
    /// them.
    /// </summary>
    private string[] nameAnalyzis;
    /// <summary>
    /// -1 on a hand-off visit, otherwise the index of the mini-game that just ended; the field
    /// keeps that value after the buffer copy is reset, so Skip still sees it.
    /// </summary>
    private int numMiniGameEnded;

    /// <summary>
    /// Raised at the start of each results sequence, before any of its animations run.
    /// </summary>
    public static Action OnLevelComplete;

    /// <summary>
    /// Index of the game to follow, computed at the end of Start and written back to the buffer.
    /// </summary>
    private int numberCurrentGame;

    public void StartFirstMiniGame()
    {
        // Random.Range with int bounds excludes the maximum, so this yields 0, 1 or 2, one per
        // entry of nameAnalyzis.
        numberAnalyzes = Random.Range(0, 3);
        BufferManager.SetVar(BufferManager.Vars.NumberAnalyzis, numberAnalyzes);
        personageAnimation.skeleton.SetSkin("GiraffeGirl");
        personageAnimation.skeleton.SetAttachment("WeaponL", nameAnalyzis[numberAnalyzes]);
        // Track 0 walks the assistant in, and only when that walk ends does the talking start, on
        // track 1 so it layers over the walk pose.
        personageAnimation.state.SetAnimation(0, "WalkAssistants", false).End += delegate(AnimationState state, int i)
        {
            personageAnimation.state.SetAnimation(1, "Say", true);
            // The value PlaySound returns is used as the delay, so the hand-over begins once that
            // wait has passed.
            DOVirtual.DelayedCall(AudioController.PlaySound("hp-5", false), delegate()
            {
                // The 0.2 s delay moves the sample from the assistant's WeaponL slot to the
                // hippo's weapon2 slot a moment into the idle, so it reads as handed over.
                DOVirtual.DelayedCall(0.2f, delegate
                {
                    personageAnimation.skeleton.SetAttachment("WeaponL", null);
                    hippoAnimation.skeleton.SetAttachment("weapon2", nameAnalyzis[numberAnalyzes]);
                });
                personageAnimation.state.SetAnimation(1, "IdleAssistants", false);
                // The walk back, and after it the switch to TableWithMicroscope, both wait for the
                // hippo's IdleForAssistant to end.
                hippoAnimation.state.SetAnimation(1, "IdleForAssistant", false).End += delegate(AnimationState arg1, int arg2)
                {
                    personageAnimation.state.SetAnimation(1, "WalkAssistantsBack", false).End += delegate(AnimationState animationState, int i1)
                    {
                        SceneLoader.Instance.SwitchToScene(Scenes.TableWithMicroscope);
                    };
                };
            });
        };
    }

    /// <summary>
    /// Matches StartThirdMiniGame except for the voice line and the target scene: the surgeon runs
    /// in, the hippo talks for the voice-line delay, then both leave.
    /// </summary>
    public void StartSecondMiniGame()
    {
        personageAnimation.skeleton.SetSkin("RaccoonBoy");
        personageAnimation.state.SetAnimation(0, "Run1Surgeon", false).End += delegate(AnimationState state, int i)
        {
            personageAnimation.state.SetAnimation(1, "IdleSurgeon", true);
            hippoAnimation.state.SetAnimation(0, "SayCycle", true);
            DOVirtual.DelayedCall(AudioController.PlaySound("hp-19", false), delegate()
            {
                // The surgeon's run back is not awaited; only the end of the hippo's Run triggers
                // the scene switch.
                personageAnimation.state.SetAnimation(1, "Run1BackSurgeon", false);
                hippoAnimation.state.SetAnimation(0, "Run", false).End += delegate(AnimationState animationState, int i1)
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.OperatingRoom);
                };
            });
        };
    }

    public void StartThirdMiniGame()
    {
        personageAnimation.skeleton.SetSkin("RaccoonBoy");
        personageAnimation.state.SetAnimation(0, "Run1Surgeon", false).End += delegate(AnimationState state, int i)
        {
            personageAnimation.state.SetAnimation(1, "IdleSurgeon", true);
            hippoAnimation.state.SetAnimation(0, "SayCycle", true);
            DOVirtual.DelayedCall(AudioController.PlaySound("hp-25", false), delegate()
            {
                personageAnimation.state.SetAnimation(1, "Run1BackSurgeon", false);
                hippoAnimation.state.SetAnimation(0, "Run", false).End += delegate(AnimationState animationState, int i1)
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.OperatingScannerAndLaser);
                };
            });
        };
    }

    /// <summary>
    /// Hands over a fixed mocha2_analysis sample instead of a random one and stores no
    /// NumberAnalyzis.
    /// </summary>
    public void StartFourthMiniGame()
    {
        personageAnimation.skeleton.SetSkin("GiraffeGirl");
        personageAnimation.skeleton.SetAttachment("WeaponL", "mocha2_analysis");
        personageAnimation.state.SetAnimation(0, "WalkAssistants", false).End += delegate(AnimationState state, int i)
        {
            // A fixed one-second pause takes the place of the voice-line delay used in
            // StartFirstMiniGame.
            DOVirtual.DelayedCall(1, delegate
            {
                DOVirtual.DelayedCall(0.2f, delegate
                {
                    personageAnimation.skeleton.SetAttachment("WeaponL", null);
                    hippoAnimation.skeleton.SetAttachment("weapon2", "mocha2_analysis");
                });
                personageAnimation.state.SetAnimation(1, "IdleAssistants", false);
                hippoAnimation.state.SetAnimation(1, "IdleForAssistant", false).End += delegate(AnimationState animationState, int i1)
                {
                    hippoAnimation.state.SetAnimation(2, "SayCycle", true);
                    // Here the scene switch waits on the voice line, while the assistant's walk
                    // back a few lines below starts at once and is not awaited.
                    DOVirtual.DelayedCall(AudioController.PlaySound("hp-29", false), delegate()
                    {
                        SceneLoader.Instance.SwitchToScene(Scenes.Microscope_microbiologist_protection);
                    });
                    personageAnimation.state.SetAnimation(1, "WalkAssistantsBack", false);
                };
            });
        };
    }

    /// <summary>
    /// Results sequence after mini-game 0: the hippo holds two items, the assistant walks in and
    /// takes them, the hippo speaks, and the assistant walks back before the switch to Office.
    /// </summary>
    private void ContinueFirstMiniGame()
    {
        OnLevelComplete?.Invoke();
        personageAnimation.skeleton.SetSkin("GiraffeGirl");
        personageAnimation.skeleton.SetAttachment("WeaponL", null);
        hippoAnimation.skeleton.SetAttachment("weapon2", "k222");
        hippoAnimation.skeleton.SetAttachment("weapon3", "k111");
        // Fallback tint used when no MixtureColor was stored; a stored value must be a boxed
        // Color32 for the cast below to succeed.
        Color32 colorMixture = new Color32(255, 240, 230, 255);
            
        if (BufferManager.GetVar(BufferManager.Vars.MixtureColor) != null)
            colorMixture = (Color32)BufferManager.GetVar(BufferManager.Vars.MixtureColor);
            
        // The tint goes on the hippo's weapon3 slot and the assistant's weapon2 slot, the two
        // slots that hold k111 before and after the hand-over, so that item keeps its colour.
        hippoAnimation.skeleton.FindSlot("weapon3").SetColor(colorMixture);
        personageAnimation.skeleton.FindSlot("weapon2").SetColor(colorMixture);
            
            
            
        personageAnimation.state.SetAnimation(0, "WalkAssistants", false).End += delegate(AnimationState state, int i)
        {
            // 0.3 s into the hippo's IdleForAssistant2, both items move from the hippo's slots to
            // the assistant's slots.
            DOVirtual.DelayedCall(0.3f, delegate
            {
                hippoAnimation.skeleton.SetAttachment("weapon2", null);
                hippoAnimation.skeleton.SetAttachment("weapon3", null);
                personageAnimation.skeleton.SetAttachment("WeaponL", "k222");
                personageAnimation.skeleton.SetAttachment("weapon2", "k111");
                    
                    
                    
            });
            hippoAnimation.state.SetAnimation(1, "IdleForAssistant2", false).End += delegate(AnimationState animationState, int i1)
            {
                hippoAnimation.state.SetAnimation(0, "SayCycle", true);
                // Plays hp-18, hp-46 and one of hp-47 to hp-52, because Random.Range(47, 53)
                // excludes 53; for example, 49 gives "hp-49". The returned value is the delay
                // before the hippo goes back to Idle.
                DOVirtual.DelayedCall(AudioController.PlaySound(new string[] { "hp-18", "hp-46", "hp-" + Random.Range(47, 53) }, 0f), delegate()
                {
                    hippoAnimation.state.SetAnimation(0, "Idle", true);
                }).OnComplete(delegate
                {
                    // The walk back on track 0 replaces WalkAssistants, and the scene switches to
                    // Office one second after it ends.
                    personageAnimation.state.SetAnimation(0, "WalkAssistantsBack", false).End += delegate(AnimationState animationState, int i2)
                    {
                        DOVirtual.DelayedCall(1, delegate
                        {
                            SceneLoader.Instance.SwitchToScene(Scenes.Office);
                        });
                    };
                });
            };
        };
    }

    /// <summary>
    /// Same results sequence as ContinueFirstMiniGame for mini-game 3. Only the first voice clip
    /// differs.
    /// </summary>
    private void ContinueFourthMiniGame()
    {
            
        OnLevelComplete?.Invoke();
        personageAnimation.skeleton.SetSkin("GiraffeGirl");
        personageAnimation.skeleton.SetAttachment("WeaponL", null);
        hippoAnimation.skeleton.SetAttachment("weapon2", "k222");
        hippoAnimation.skeleton.SetAttachment("weapon3", "k111");

        Color32 colorMixture = new Color32(255, 240, 230, 255);
            
        if (BufferManager.GetVar(BufferManager.Vars.MixtureColor) != null)
            colorMixture = (Color32)BufferManager.GetVar(BufferManager.Vars.MixtureColor);
            
        hippoAnimation.skeleton.FindSlot("weapon3").SetColor(colorMixture);
        personageAnimation.skeleton.FindSlot("weapon2").SetColor(colorMixture);
            
            
            
        personageAnimation.state.SetAnimation(0, "WalkAssistants", false).End += delegate(AnimationState state, int i)
        {
            DOVirtual.DelayedCall(0.3f, delegate
            {
                hippoAnimation.skeleton.SetAttachment("weapon2", null);
                hippoAnimation.skeleton.SetAttachment("weapon3", null);
                personageAnimation.skeleton.SetAttachment("WeaponL", "k222");
                personageAnimation.skeleton.SetAttachment("weapon2", "k111");
                    
                    
                    
            });

            hippoAnimation.state.SetAnimation(1, "IdleForAssistant2", false).End += delegate(AnimationState animationState, int i1)
            {
                hippoAnimation.state.SetAnimation(0, "SayCycle", true);
                DOVirtual.DelayedCall(AudioController.PlaySound(new string[] { "hp-39", "hp-46", "hp-" + Random.Range(47, 53) }, 0f), delegate()
                {
                    hippoAnimation.state.SetAnimation(0, "Idle", true);
                }).OnComplete(delegate
                {
                    personageAnimation.state.SetAnimation(0, "WalkAssistantsBack", false).End += delegate(AnimationState animationState, int i2)
                    {
                        DOVirtual.DelayedCall(1, delegate
                        {
                            SceneLoader.Instance.SwitchToScene(Scenes.Office);
                        });
                    };
                });
            };
        };
    }

    /// <summary>
    /// Jumps to the scene the running sequence would end on: the selected mini-game's scene during
    /// a hand-off, or Office after mini-game 0 or 3. For any other ended value it does nothing.
    /// </summary>
    public void Skip()
    {
        if (numMiniGameEnded == -1)
        {
            if (numberMiniGameSelection == 0)
                SceneLoader.Instance.SwitchToScene(Scenes.TableWithMicroscope);
            if (numberMiniGameSelection == 1)
                SceneLoader.Instance.SwitchToScene(Scenes.OperatingRoom);
            if (numberMiniGameSelection == 2)
                SceneLoader.Instance.SwitchToScene(Scenes.OperatingScannerAndLaser);
            if (numberMiniGameSelection == 3)
                SceneLoader.Instance.SwitchToScene(Scenes.Microscope_microbiologist_protection);
        }
        else if (numMiniGameEnded == 0 || numMiniGameEnded == 3)
                SceneLoader.Instance.SwitchToScene(Scenes.Office);
    }

    public void Start()
    {
        AudioController.PlayMusic("Loop 24 song");

        // Must be filled before the StartFirstMiniGame call below, which indexes it.
        nameAnalyzis = new string[] { "kal2_analysis", "kroy2_analysis", "mocha2_analysis" };

        // A missing selection is stored as 0 while the field keeps its default 0, so the first
        // mini-game is assumed.
        if(BufferManager.GetVar(BufferManager.Vars.NumberMiniGameSelected) == null)
            BufferManager.SetVar(BufferManager.Vars.NumberMiniGameSelected, 0);
        else
            numberMiniGameSelection = (int)BufferManager.GetVar(BufferManager.Vars.NumberMiniGameSelected);

        // -1 means no mini-game has just ended. A missing key is seeded with -1 and read back, so
        // the first load (a mini-game chosen in the menu) plays the hand-off of the selection.
        if (BufferManager.GetVar(BufferManager.Vars.NumberEndminiGame) == null)
            BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, -1);
        numMiniGameEnded = (int)BufferManager.GetVar(BufferManager.Vars.NumberEndminiGame);

        // One hand-off runs for each selection from 0 to 3; any other value plays none.
        if (numMiniGameEnded == -1)
        {
            if (numberMiniGameSelection == 0)
                StartFirstMiniGame();
            if (numberMiniGameSelection == 1)
                StartSecondMiniGame();
            if (numberMiniGameSelection == 2)
                StartThirdMiniGame();
            if (numberMiniGameSelection == 3)
                StartFourthMiniGame();
        }

        // The buffer marker goes back to -1 before the results sequence, so the next load of this
        // scene is a hand-off; the field keeps 0 for Skip.
        if (numMiniGameEnded == 0)
        {
            BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, -1);
            ContinueFirstMiniGame();
        }

        if (numMiniGameEnded == 3)
        {
            BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, -1);
            ContinueFourthMiniGame();
        }

        // When numberNextMinigame was never stored (a game chosen in the menu), the selection
        // stands in for it, so the next game follows the chosen one.
        numberCurrentGame = (int)(BufferManager.GetVar(BufferManager.Vars.numberNextMinigame) ?? numberMiniGameSelection);

        // Only a hand-off moves on to the next game; the results visit after it does not.
        if (numMiniGameEnded == -1)
            numberCurrentGame++;

        // Wraps the index into 0 to 3: with selection 3 on a hand-off, 3 + 1 = 4 becomes 0.
        if (numberCurrentGame >= 4)
            numberCurrentGame = 0;

        // Stored so the next load reads it instead of the selection; on a results visit the stored
        // value passes through unchanged.
        BufferManager.SetVar(BufferManager.Vars.numberNextMinigame, numberCurrentGame);
            
    }
}
