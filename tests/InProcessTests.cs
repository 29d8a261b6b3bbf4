/*
 * Plays the game's scenes inside this process through Player and collects the lines Host sends to
 * its Output in a list. Each test starts a scene, drives it with Player commands such as wait,
 * click and tap, and then checks both counted output lines and the game's objects and stored
 * values directly. Some tests set a static flag or a BufferManager value first and put it back in
 * a finally block, so the change cannot carry into later tests.
 */
using System.Collections.Generic;
using System.Linq;
using FenveFen;
using FenveFen.IAP;
using UnityEngine;
using Xunit;

// Jobs played in this process, where a test reaches into the game: the store's paid answer, the ads, the
// banner panel's rect, what a scene keeps for the next.
public class InProcessTests
{
    /// <summary>
    /// Start never clears this list, so when a test calls Start twice the lines of both runs are
    /// kept and counted together.
    /// </summary>
    readonly List<string> lines = new List<string>();

    /// <summary>
    /// The handler is set before the scene starts, so lines printed while the scene loads are kept
    /// as well.
    /// </summary>
    void Start(string scene)
    {
        Host.Output = lines.Add;
        Player.Start(scene);
    }

    void Run(params string[] commands)
    {
        foreach (string c in commands)
            Player.Execute(c);
    }

    /// <summary>
    /// Only a line's end is matched, right after a closing bracket and a space, so the text must be
    /// the whole message. For example, "sound buy_full_male" counts a line ending "] sound
    /// buy_full_male" but not one ending "] sound buy_full_male2".
    /// </summary>
    int Count(string text)
    {
        return lines.Count(l => l.EndsWith("] " + text));
    }

    [Fact]
    public void Job21_BannerPanel()
    {
        Start("MainMenu");
        // The layout values are read straight from the RectTransform, since the stub runs no
        // layout.
        RectTransform panel = Object.FindObjectOfType<BannerPanelController>().GetComponent<RectTransform>();
        Assert.Equal(new Vector2(330, 60), panel.sizeDelta);
        Assert.Equal(new Vector2(0.5f, 0), panel.pivot);
        Assert.Equal(new Vector2(0.5f, 0), panel.anchorMin);
        Assert.Equal(new Vector2(0, -5), panel.anchoredPosition);
        // The assertion after this call expects turning ads off to collapse the panel to zero
        // size.
        ManagerGoogle.Instance.DisableAdmob();
        Assert.Equal(Vector2.zero, panel.sizeDelta);
    }

    [Fact]
    public void Job22_RemoveAds()
    {
        Start("Office");
        PlayerPrefs.SetInt("corridorCompleted", 1);
        Run("wait 0.1", "click Skip", "wait 1", "click Buy");
        Assert.Equal(1, Count("sound buy_full_male"));
        Assert.Equal(1, Count("billing unpaid admob"));
        Assert.True(ManagerGoogle.Instance.IsAdmobEnabled());
        Assert.False(BillingManager.IsProductPurchased(BillingManager.Products.SKU_ADMOB));

        // With the flag off the store answers unpaid, so the first Buy leaves ads on. The finally
        // block resets the static flag so no later test gets paid answers.
        UnityIAPProvider.AnswerPaidForTests = true;
        try
        {
            Run("click Buy");
        }
        finally
        {
            UnityIAPProvider.AnswerPaidForTests = false;
        }
        Assert.True(BillingManager.IsProductPurchased(BillingManager.Products.SKU_ADMOB));
        Assert.False(ManagerGoogle.Instance.IsAdmobEnabled());
        // After the purchase, closing the buy panel and skipping must load the corridor scene
        // exactly once.
        Run("click BuyBlocker", "wait 1", "click Skip", "wait 1");
        Assert.Equal(1, Count("scene Corridor"));
    }

    [Fact]
    public void Job23_Analytics()
    {
        Start("MainMenu");
        Run("click Play", "wait 1");
        Assert.Equal(1, Count("analytics google screen Office"));
        Assert.Equal(1, Count("analytics unity LogScreen screen=Office"));
        // The last field has no colon. The Google line keeps the raw string and adds value=0,
        // while the Unity line shows only the three key:value pairs, written as key=value.
        AnalyticsManager.LogEvent(AnalyticsEvents.LevelComplete, "level:3;time:1.5;hero:hippo;broken");
        Assert.Equal(1, Count("analytics google event LevelComplete level:3;time:1.5;hero:hippo;broken value=0"));
        Assert.Equal(1, Count("analytics unity LevelComplete level=3 time=1.5 hero=hippo"));
    }

    [Fact]
    public void Job24_Rating()
    {
        Start("OpenMicroscope");
        Run("wait 0.1");
        // The trip goes to Laboratory and back to Office. The rate dialogue must appear exactly
        // once over the whole trip, and ShowOffers from OpenMicroscope to itself must answer
        // false.
        SceneLoader.Instance.SwitchToScene(Scenes.Laboratory);
        Run("wait 1");
        SceneLoader.Instance.SwitchToScene(Scenes.Office);
        Run("wait 1");
        Assert.Equal(1, Count("rate dialogue shown"));
        Assert.False(OffersManager.ShowOffers(Scenes.OpenMicroscope, Scenes.OpenMicroscope));
    }

    [Fact]
    public void Job26_TutorialHints()
    {
        Start("OperatingRoom");
        Run("wait 0.5");
        Assert.NotEmpty(TutorialController.Instance.helpObjects);
        // Once the tutorial is ended and the scene reloaded, no hint objects may remain. The end
        // is stored under the key "Scene" followed by the scene's number.
        TutorialController.Instance.CurrentSceneTutorialEnd();
        UnityEngine.SceneManagement.SceneManager.LoadScene("OperatingRoom");
        Run("wait 0.5");
        Assert.Empty(TutorialController.Instance.helpObjects);
        Assert.True(PlayerPrefs.HasKey("Scene" + (int)Scenes.OperatingRoom));

        // The swipe hint's finger goes back to its start after each pass.
        Start("OpenMicroscope");
        Run("wait 2");
        bool back = false;
        // Polls in 0.1 s steps, at most 15 times (1.5 s more), until the last hint object is back
        // at the world origin.
        for (int i = 0; i < 15 && !back; i++)
        {
            Run("wait 0.1");
            back = TutorialController.Instance.helpObjects.Last().transform.position == Vector3.zero;
        }
        Assert.True(back);
    }

    [Fact]
    public void OperatingRoomHidesSecondPatchesInEasyMode()
    {
        // The mode is set before Start so it is already in place when the scene loads. Setting it
        // back to null in finally keeps it from leaking into other tests.
        BufferManager.SetVar(BufferManager.Vars.GameMode, (int)EnumeratorsType.GameMod.easy);
        try
        {
            Start("OperatingRoom");
            Run("wait 1", "tap -4 0", "wait 1");
        }
        finally
        {
            BufferManager.SetVar(BufferManager.Vars.GameMode, null);
        }
        // After the tap exactly three panel buttons must exist, each of variant 1.
        ButtonOfPanel[] shown = Object.FindObjectsOfType<ButtonOfPanel>();
        Assert.Equal(3, shown.Length);
        Assert.All(shown, b => Assert.Equal(1, b.numVariant));
    }

    [Fact]
    public void Job27_Interstitial()
    {
        // With the count at 0, one interstitial must show within 0.5 s. Audio stays paused while
        // it is open and resumes once it closes.
        BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, 0);
        Start("Laboratory");
        Run("wait 0.5");
        Assert.Equal(1, Count("ad interstitial shown"));
        Assert.True(AudioListener.pause);
        Run("wait 1");
        Assert.Equal(1, Count("ad interstitial closed"));
        Assert.False(AudioListener.pause);
        // With ads disabled, a further level completion must not show another interstitial, so the
        // count stays at one.
        ManagerGoogle.Instance.DisableAdmob();
        LaboratoryController.OnLevelComplete();
        Assert.Equal(1, Count("ad interstitial shown"));
    }

    [Fact]
    public void Lab_NextMiniGameMovesOnlyOnHandOff()
    {
        // Started with 1, the value is still 1 after 1.5 s. Set to 3 before a second start, it
        // reads 0 soon after.
        BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, 0);
        BufferManager.SetVar(BufferManager.Vars.numberNextMinigame, 1);
        Start("Laboratory");
        Run("wait 1.5");
        Assert.Equal(1, BufferManager.GetVar(BufferManager.Vars.numberNextMinigame));
        BufferManager.SetVar(BufferManager.Vars.numberNextMinigame, 3);
        Start("Laboratory");
        Run("wait 0.1");
        Assert.Equal(0, BufferManager.GetVar(BufferManager.Vars.numberNextMinigame));
    }

    [Fact]
    public void BlockerClosesOnlyTheShownPanel()
    {
        Start("Office");
        // Clicking Blocker after Pause must close only the pause panel. The buy table's panel
        // keeps zero scale and time runs at normal speed.
        Run("wait 0.1", "click Pause", "wait 1", "click Blocker", "wait 1");
        Assert.Equal(Vector3.zero, GameObject.FindObjectOfType<OfficePlaygroundController>().buyTable.pannel.localScale);
        Assert.Equal(1, Time.timeScale);
    }
}
