/*
 * Drives the built player through its scenes with command lines and checks what it printed. Each
 * test calls PlayerRun.Play with a scene and commands, then matches output lines by their opening
 * words and compares the "[T]" times of events to prove their order or timing. The small helpers
 * Has, HasNo and At wrap Lines and Time. The microscope and test-tube tests run the player twice.
 * A first run reads positions or colours from "look" lines, and a second run plays with commands
 * built from them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;
using static PlayerRun;

public class JobTests
{
    static void Has(string output, string start)
    {
        // The message carries the whole output, so a failed check shows everything the player
        // printed.
        Assert.True(Lines(output, start).Length > 0, "missing \"" + start + "\" in:\n" + output);
    }

    static void HasNo(string output, string start)
    {
        Assert.True(Lines(output, start).Length == 0, "unexpected \"" + start + "\" in:\n" + output);
    }

    static float At(string output, string start)
    {
        Has(output, start);
        // Only the first matching line counts, so a repeated event gives its earliest time. For
        // example, "[4.0] look ..." gives 4.
        return Time(Lines(output, start)[0]);
    }

    // "look NAME (x, y) ..." -> the object's x and y from the last look that showed it.
    static float[] Pos(string output, string name)
    {
        string line = Lines(output, "look " + name + " (").Last();
        // Takes the text between the first '(' and the first ')' and splits it on the comma, so
        // "(1.5, -2)" gives "1.5" and " -2". float.Parse's default style allows the leading space.
        string[] xy = line.Substring(line.IndexOf('(') + 1, line.IndexOf(')') - line.IndexOf('(') - 1).Split(',');
        return xy.Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }

    static string F(float v)
    {
        // Writes at most three decimals with '.', so the commands read the same in every culture.
        // For example, 1.23456 becomes "1.235" and 2 becomes "2".
        return v.ToString("0.###", CultureInfo.InvariantCulture);
    }

    [Fact]
    public void Job01_MainMenu()
    {
        // MiniGame2 must reach both the laboratory and the scanner scene within 12 s.
        string o = Play("MainMenu", "wait 1.5", "click MiniGame2", "wait 12");
        Has(o, "sound Loop 27 song loop");
        Assert.InRange(At(o, "sound hp-1"), 0.9f, 1.2f);
        Has(o, "scene Laboratory");
        Has(o, "scene OperatingScannerAndLaser");
        Has(Play("MainMenu", "click Play", "wait 1"), "scene Office");
    }

    [Fact]
    public void Job02_Office()
    {
        string o = Play("Office", "wait 20");
        // The three comparisons chain four events of one run into a fixed order.
        Assert.True(At(o, "sound hp-2") < At(o, "sound hp-3"));
        Assert.True(At(o, "sound hp-3") < At(o, "sound call"));
        Assert.True(At(o, "sound stepOffice") < At(o, "scene Corridor"));
        Has(Play("Office", "wait 0.1", "click Skip", "wait 1"), "scene Corridor");
    }

    [Fact]
    public void Job03_Corridor()
    {
        // The seed fixes the run's randomness, so the fill range and the collision time hold on
        // every run.
        string o = Play("Corridor", "seed 1", "wait 4", "look", "swipe up", "wait 30", "look", "wait 70");
        Assert.Equal("[4.0] look time scale 0 audio on", Lines(o, "look time scale")[0]);
        // Reads the number after " fill " up to the next space. For example, "... fill 0.5 color
        // ..." gives 0.5.
        float fill = float.Parse(Lines(o, "look PassedFill").Last().Split(" fill ")[1].Split(' ')[0], CultureInfo.InvariantCulture);
        Assert.InRange(fill, 0.2f, 0.9f);
        Assert.True(At(o, "anim Hippo 0 Collision") > 4);
        Assert.True(At(o, "anim Elevator 0 ElevatorOpening") < At(o, "scene Elevator"));
        Assert.True(At(o, "sound hp-54") < At(o, "anim Elevator 0 ElevatorOpening"));
    }

    [Fact]
    public void Job04_Elevator()
    {
        string o = Play("Elevator", "wait 2.5", "look", "wait 8");
        Has(o, "look FloorNumber (0, 0) text \"3\"");
        Assert.InRange(At(o, "scene nineTh_floor"), 7.5f, 10f);
        // Skip pressed at 0.1 s must load the next floor within a second, far ahead of the 7.5 s
        // the plain run takes.
        Assert.True(At(Play("Elevator", "wait 0.1", "click Skip", "wait 1"), "scene nineTh_floor") < 1);
    }

    [Fact]
    public void Job05_Lab()
    {
        Has(Play("Laboratory", "wait 12"), "scene TableWithMicroscope");
        Has(Play("MainMenu", "click MiniGame3", "wait 14"), "scene Microscope_microbiologist_protection");
        Assert.True(At(Play("Laboratory", "wait 0.1", "click Skip", "wait 1"), "scene TableWithMicroscope") < 1);
    }

    [Fact]
    public void Job06_MicroscopeTable()
    {
        string o = Play("TableWithMicroscope", "wait 9");
        Has(o, "anim Table 0 IdleFeces");
        Assert.True(At(o, "sound hp-6") < At(o, "scene Microscope"));
    }

    [Fact]
    public void Job07_MicroscopeHunt()
    {
        // The microbes' path depends only on the (default) seed, so a first run maps it and a second follows it by
        // dragging, after 15 s in which the microbe has reached the scene's edge.
        var steps = Enumerable.Range(0, 40).ToList();
        // The probe uses the same look-and-drag rhythm as the second run, so each look falls at
        // the same moment in both runs. Its drags go from (0, 0) to (0, 0) and move nothing.
        List<string> probe = new List<string> { "wait 15" };
        foreach (int i in steps)
            probe.AddRange(new[] { "look", "drag 0 0 0 0 0.5" });
        string map = Play("Microscope", probe.ToArray());
        // Each piece after the split starts with "x, y)" of one look. Skip(1) drops the text
        // before the first look.
        string[] looks = map.Split(new[] { "look BadMicrobe (" }, StringSplitOptions.None).Skip(1).ToArray();
        List<string> play = new List<string> { "wait 15" };
        float camX = 0, camY = 0;
        foreach (string l in looks)
        {
            string[] xy = l.Substring(0, l.IndexOf(')')).Split(',');
            // Targets are clamped to x in -7.5..7.5 and y in -3.5..3.5. For example, x 9.2 becomes
            // 7.5.
            float x = Math.Clamp(float.Parse(xy[0], CultureInfo.InvariantCulture), -7.5f, 7.5f);
            float y = Math.Clamp(float.Parse(xy[1], CultureInfo.InvariantCulture), -3.5f, 3.5f);
            // A drag of d world units pans the camera by d * 1.08 (pixels / 100 at 108 pixels a unit).
            float dx = (x - camX) / 1.08f, dy = (y - camY) / 1.08f;
            play.Add("look");
            // Each drag starts where the camera is. For example, camX 0 and target 2.16 give dx 2,
            // so the drag runs from 0 to 2.
            play.Add("drag " + F(camX) + " " + F(camY) + " " + F(camX + dx) + " " + F(camY + dy) + " 0.5");
            // Tracking the camera makes each next drag relative to where the last one left it.
            camX = x;
            camY = y;
        }
        play.Add("wait 6");
        string o = Play("Microscope", play.ToArray());
        Has(o, "sound hp-9");
        Has(o, "scene TableWithTestTubes");
    }

    [Fact]
    public void Job08_TestTubes()
    {
        // Tube colours are shuffled by the seed: a first run looks them up.
        string first = Play("TableWithTestTubes", "seed 2", "wait 1", "look");
        // The recipe's x and y are palette indices of the two colours to pick.
        var recipe = SceneBuilders.Recipes[0];
        int Tube(int color)
        {
            var c = SceneBuilders.Palette[color];
            // Builds the colour text the way a look prints it, with each channel divided by 255
            // and written with two decimals at most. For example, 255, 128, 0 gives " color
            // 1,0.5,0,".
            string colour = " color " + (c.r / 255f).ToString("0.##", CultureInfo.InvariantCulture) + ","
                + (c.g / 255f).ToString("0.##", CultureInfo.InvariantCulture) + "," + (c.b / 255f).ToString("0.##", CultureInfo.InvariantCulture) + ",";
            for (int i = 0; i < 5; i++)
                if (Lines(first, "look Tube" + i + "Color (").Any(l => l.Contains(colour)))
                    return i;
            // Throwing here keeps the first run's output in the failure when no tube matches.
            throw new Exception("no tube of colour " + color + " in:\n" + first);
        }
        string Tap(int tube) => "tap " + F(SceneBuilders.TubeX(tube)) + " -2";
        // wrong is the lowest tube index that is neither needed tube.
        int a = Tube((int)recipe.x), b = Tube((int)recipe.y), wrong = Enumerable.Range(0, 5).First(i => i != a && i != b);
        // Tube b is tapped, then the wrong tube, then b again and then a. Two taps at (4, -2)
        // follow 0.5 s apart.
        string o = Play("TableWithTestTubes", "seed 2", "wait 1", Tap(b), "wait 5", Tap(wrong), "wait 5",
            Tap(b), "wait 5", Tap(a), "wait 5", "tap 4 -2", "wait 0.5", "tap 4 -2", "wait 15");
        Has(o, "sound hp-12");
        // A tap while the flask mixes does not start the mixing again.
        Assert.Single(Lines(o, "sound hp-15"));
        Assert.True(At(o, "sound hp-14") > At(o, "sound hp-12"));
        Has(o, "scene OpenMicroscope");
    }

    [Fact]
    public void Job15_Pause()
    {
        // Pausing at 1 s must keep the elevator from reaching its floor for the next 11 s.
        string o = Play("Elevator", "wait 1", "click Pause", "wait 1", "look", "wait 10");
        HasNo(o, "scene nineTh_floor");
        Has(o, "look time scale 0 audio paused");
        Has(o, "look Blocker");
        // Paused while the corridor's first hint holds time at 0: closing the panel lets time run again.
        o = Play("Corridor", "wait 4", "click Pause", "wait 1", "swipe up", "wait 1", "click Blocker", "wait 3", "look");
        Has(o, "look time scale 1 audio on");
        HasNo(o, "look Blocker");
    }

    [Fact]
    public void Job16_QuitMenu()
    {
        // Escape opens the quit panel and Cancel closes it. A second Escape pair opens and closes
        // it, so the look finds no OK. A last Escape and OK end in "quit".
        string o = Play("MainMenu", "key Escape", "wait 1", "click Cancel", "wait 1", "key Escape", "wait 1",
            "key Escape", "wait 1", "look", "key Escape", "wait 1", "click OK");
        HasNo(o, "look OK");
        Has(o, "quit");
        // The quit panel never shows on its own.
        HasNo(Play("MainMenu", "wait 1", "look"), "look OK");
    }

    [Fact]
    public void Job17_Settings()
    {
        // With sound and vibration turned off, no hp- sound or vibrate line may appear, but the
        // music loop still plays.
        string o = Play("MainMenu", "look", "click VibroToggle", "click SoundToggle", "wait 1.5", "click Play", "wait 8");
        HasNo(o, "look MusicToggle");
        Has(o, "look SoundToggle (0, 0) fill 1 color 1,1,1,1 sprite SoundToggle off");
        HasNo(o, "sound hp-");
        HasNo(o, "vibrate");
        Has(o, "sound Loop 26 song loop");
    }

    [Fact]
    public void Job18_Language()
    {
        string o = Play("MainMenu", "wait 0.5", "click Russian", "look");
        Has(o, "look LangButton (0, 0) fill 1 color 1,1,1,1 sprite Russian");
        Has(o, "look Russian (0, 0) fill 1 color 1,1,1,1 sprite Russian on");
        Has(o, "look English (0, 0) fill 1 color 1,1,1,1 sprite English off");
    }

    [Fact]
    public void Job19_Buttons()
    {
        string o = Play("MainMenu", "click MiniGame0");
        // The click sound and the vibration must carry the very same timestamp.
        Assert.Equal(At(o, "sound Button - Click"), At(o, "vibrate"));
    }

    [Fact]
    public void Job20_LoadingScreen()
    {
        // The look 0.03 s after Play catches the loading screen. The look a second later, after
        // Office loads, must not show LoadingText again.
        string o = Play("MainMenu", "wait 0.1", "click Play", "wait 0.03", "look", "wait 1", "look");
        Assert.Single(Lines(o, "look LoadingText"));
        Assert.True(float.Parse(Lines(o, "look LoadingIndicator")[0].Split(" fill ")[1].Split(' ')[0], CultureInfo.InvariantCulture) > 0);
        Has(o, "scene Office");
    }

    [Fact]
    public void Job25_LikeButton()
    {
        Has(Play("MainMenu", "click Like"), "url market://details?id=");
    }

    [Fact]
    public void Job31_AppPause()
    {
        // Coming back runs time again, even where the corridor's first hint had frozen it.
        string o = Play("Corridor", "wait 4", "pause", "look", "wait 1", "resume", "look");
        // The look after resume must come later than the paused look, and must show time running.
        Assert.True(At(o, "look time scale 1 audio on") > At(o, "look time scale 0 audio paused"));
    }

    [Fact]
    public void AppPauseUnderPausePanelKeepsTimeFrozen()
    {
        // The Blocker is clicked at 12 s. The elevator had run about 1 s before the pause, so its
        // 7.5 to 10 s trip ends after 18 s only if neither pause let time run.
        string o = Play("Elevator", "wait 1", "click Pause", "wait 1", "pause", "resume", "wait 10", "click Blocker", "wait 10");
        Assert.True(At(o, "scene nineTh_floor") > 18);
    }
}
