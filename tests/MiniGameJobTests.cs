using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PlayerRun;

// The mini-game jobs (9 to 14 of shared/jobs.md), each played through its scene in the player.
public class MiniGameJobTests
{
    static float At(string output, string start)
    {
        string[] found = Lines(output, start);
        Assert.True(found.Length > 0, "missing \"" + start + "\" in:\n" + output);
        return Time(found[0]);
    }

    [Fact]
    public void Job09_OpenMicroscope()
    {
        // The sight starts at (5, -2); a drag of 1 moves the pipette 1.08 (pixels / 100), so it ends on the slide.
        string o = Play("OpenMicroscope", "seed 1", "wait 0.5", "drag 5 -2 0.37 -0.15 1", "wait 8");
        Assert.Equal(3, Lines(o, "sound dropp").Length);
        Assert.True(At(o, "sound dropp") > 0.5f);
        Assert.True(At(o, "sound chwak") < At(o, "scene Laboratory"));
    }

    [Fact]
    public void Job10_OperatingRoom()
    {
        string o = Play("OperatingRoom", "wait 1", "tap -4 0", "wait 1", "click Patch2", "click Back", "wait 1",
            "tap -4 0", "wait 1", "click Patch1", "wait 1", "tap 0 0", "wait 1", "click Patch3", "wait 1",
            "tap 4 0", "wait 1", "click Patch5", "wait 3");
        Assert.Single(Lines(o, "sound wrong"));
        Assert.True(At(o, "sound hp-24") < At(o, "scene Office"));
        Assert.True(At(o, "sound hp-24") > 8);
    }

    [Fact]
    public void Job11_ScannerLaser()
    {
        // Untouched, ten germs empty the ring by 30 s and the crane replaces the organ; then taps on the three
        // organs' pivots, in turn, shoot every germ before it lands until the 45 s of the restarted timer are out.
        List<string> commands = new List<string> { "seed 1", "wait 33" };
        for (int i = 0; i < 240; i++)
        {
            commands.AddRange(new[] { "tap -3 0.5", "tap 0 -1", "tap 3 0.5" });
            if (i == 20)
                commands.Add("look");
        }
        commands.Add("wait 2");
        string o = Play("OperatingScannerAndLaser", commands.ToArray());
        Assert.InRange(At(o, "sound hp-27"), 28, 32);
        Assert.Single(Lines(o, "sound hp-27"));
        Assert.Contains(Lines(o, "look RingIndicator"), l => l.Contains("fill 1 "));
        Assert.DoesNotContain(Lines(o, "look "), l => l.Contains("Damage"));
        Assert.InRange(At(o, "sound hp-28"), 76, 82);
        Assert.True(At(o, "sound hp-28") < At(o, "scene Office"));
    }

    [Fact]
    public void Job12_MicrobiologistProtection()
    {
        string o = Play("Microscope_microbiologist_protection", "seed 1", "wait 1", "tap -4 2.5", "wait 34");
        Assert.InRange(At(o, "anim MainMicrobeBody 0 EatingWithSuit"), 1, 1.2f);
        Assert.NotEmpty(Lines(o, "sound be"));
        Assert.True(At(o, "sound hp-31") < At(o, "scene Microscope_microbiologist_attack"));
    }

    [Fact]
    public void Job13_MicrobiologistAttack()
    {
        // The touch sweeps the microbe up and down over the four lanes, so it meets every lane in turn.
        List<string> commands = new List<string> { "seed 1" };
        for (int i = 0; i < 90; i++)
            commands.AddRange(new[] { "look", "drag 0 3.2 0 -2.7 0.3", "drag 0 -2.7 0 3.2 0.3" });
        commands.Add("wait 5");
        string o = Play("Microscope_microbiologist_attack", commands.ToArray());
        Assert.True(Lines(o, "look WantedBody").Select(l => l.Split(" skin ")[1]).Distinct().Count() > 1);
        Assert.True(At(o, "anim MainMicrobeBody 0 Graduate") < At(o, "sound hp-38"));
        Assert.True(At(o, "sound hp-38") < At(o, "scene Laboratory"));
        // At the end the lane microbes fly off up and right, and stop running along their lanes.
        string[] fled = Lines(o, "look LaneMicrobe(Clone) (").Where(l => Time(l) > At(o, "anim MainMicrobeBody 0 Graduate")).ToArray();
        Assert.NotEmpty(fled);
        Assert.All(fled, l => Assert.True(float.Parse(l.Split('(')[2].Split(',')[0], System.Globalization.CultureInfo.InvariantCulture) >= 10, l));
    }

    [Fact]
    public void Job14_Cleaning()
    {
        string o = Play("Cleaning", "wait 0.5", "drag -8.5 4 8.5 4 0.5", "drag 8.5 2 -8.5 2 0.5", "drag -8.5 0 8.5 0 0.5",
            "drag 8.5 -2 -8.5 -2 0.5", "wait 2", "look", "drag -8.5 -4 8.5 -4 0.5", "wait 1.2", "look");
        Assert.Equal(new[] { "alpha 1", "alpha 0" }, Lines(o, "look Dust").Select(l => l.Split(") ")[1]));
    }
}
