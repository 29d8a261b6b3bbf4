using FenveFen;
using UnityEngine;
using Xunit;

// The library pieces that no scene of the player holds, run on the engine stand-in in this process.
public class LibraryTests
{
    /// <summary>
    /// Subclassing DialoguePanel is how the test reaches ShowPannel to open the panel.
    /// </summary>
    class Dialogue : DialoguePanel
    {
        public void Open()
        {
            ShowPannel(true);
        }
    }

    [Fact]
    public void Job28_DialoguePanel()
    {
        Host.Reset();
        Dialogue dialogue = null;
        Host.Build(() =>
        {
            dialogue = new GameObject("Dialogue").AddComponent<Dialogue>();
            dialogue.contains_external_links = true;
            dialogue.pannel = new GameObject("Pannel").AddComponent<RectTransform>();
            dialogue.blocker = new GameObject("Blocker");
            dialogue.blocker.AddComponent<CanvasBlocker>();
        });
        Host.Step();
        // One step with the panel unopened must leave it inactive.
        Assert.False(dialogue.pannel.gameObject.activeSelf);

        // With Time.timeScale at 0, the panel still has to reach full scale within 0.3 s.
        Time.timeScale = 0;
        dialogue.Open();
        Host.Run(0.3f);
        Assert.Equal(Vector3.one, dialogue.pannel.localScale);
        Assert.True(dialogue.blocker.activeSelf);

        dialogue.blocker.GetComponent<CanvasBlocker>().OnPointerClick(null);
        Host.Run(0.3f);
        Assert.False(dialogue.pannel.gameObject.activeSelf);

        dialogue.Open();
        Host.Run(0.3f);
        // An app pause must hide the panel and reset its scale at once, without any further Run.
        Host.SendMessageToAll("OnApplicationPause", true);
        Assert.False(dialogue.pannel.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, dialogue.pannel.localScale);
    }

    [Fact]
    public void Job29_WeightedRandom()
    {
        // Lookups are cumulative weights over the total: weights 1 and 3 sum to 4, giving 0.25 and
        // 1.
        Assert.Equal(new[] { 0.25f, 1f }, WeightedRandom.CalcLookups(new[] { 1f, 3f }));
        Assert.Equal(-1, WeightedRandom.PrecalculatedRandomW(new float[0]));
        // The seed fixes the 2000 draws. Weight 0 must never be drawn, and weight 3 of 4 should
        // take about 1500 draws.
        Random.InitState(1);
        int[] counts = new int[3];
        for (int i = 0; i < 2000; i++)
            counts[WeightedRandom.RandomW(new[] { 1f, 0f, 3f })]++;
        Assert.Equal(0, counts[1]);
        Assert.InRange(counts[2] / 2000f, 0.7f, 0.8f);
    }

    [Fact]
    public void Job30_Effects()
    {
        Host.Reset();
        GameObject mover = null, spinner = null, doomed = null;
        Host.Build(() =>
        {
            mover = new GameObject("Mover");
            mover.AddComponent<SOmobileFX_MoveBy>().moveby = new Vector3(2, 0, 0);
            spinner = new GameObject("Spinner");
            spinner.AddComponent<SOmobileFX_Rotate>().rotation = new Vector3(0, 0, 90);
            doomed = new GameObject("Doomed");
            doomed.AddComponent<DedTime>().delay = 0.5f;
        });
        Host.Run(0.4f);
        // At 0.4 s the 0.5 s delay has not passed, so the object still exists.
        Assert.True(doomed != null);
        Host.Run(0.6f);
        Assert.InRange(mover.transform.position.x, 1.9f, 2.1f);
        Assert.InRange(spinner.transform.eulerAngles.z, 85f, 95f);
        // After 1 s in all, the destroyed object compares equal to null.
        Assert.True(doomed == null);
    }
}
