/*
 * Replays a scene from text commands. Main starts the named scene, MainMenu by default, and passes
 * each input line to Execute. Start resets Host, registers both scene tables and builds the
 * persistent objects before loading. Commands map world points to screen points through
 * Camera.main, feed touches, keys and clicks one Host.Step at a time, and report state and errors
 * through Host.Emit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

public static class Program
{
    public static void Main(string[] args)
    {
        Player.Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // Reading stops at end of input or when Execute returns false, which only quit does.
        while ((line = Console.ReadLine()) != null && Player.Execute(line))
        {
        }
    }
}

public static class Player
{
    /// <summary>
    /// Invariant culture keeps number parsing and printing on a dot decimal point whatever the
    /// machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Start(string scene)
    {
        Host.Reset();
        DG.Tweening.DOTween.KillAll();
        // Registration and Persistent both run before LoadScene, so the first scene's builder is
        // known when that scene loads.
        SceneBuilders.Register();
        MiniGameScenes.Register();
        Host.Build(SceneBuilders.Persistent);
        SceneManager.LoadScene(scene);
    }

    public static bool Execute(string commandLine)
    {
        // Splitting on null splits on whitespace and drops empty entries, so a blank line does
        // nothing and keeps the loop going.
        string[] a = commandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return true;
        // A missing argument (IndexOutOfRange), a bad number (Format) or an unknown key name or
        // swipe direction (Argument) is reported as a bad command, and the loop goes on.
        try
        {
            switch (a[0])
            {
                case "quit": return false;
                case "seed": UnityEngine.Random.InitState(int.Parse(a[1], Inv)); break;
                case "wait": Host.Run(F(a[1])); break;
                // A tap is Began, one Stationary frame (Frames of one frame duration is 1) and
                // Ended: three steps at one point.
                case "tap": Touch(W(a[1], a[2]), W(a[1], a[2]), 1, Host.FrameDuration); break;
                case "hold": Touch(W(a[1], a[2]), W(a[1], a[2]), 1, F(a[3])); break;
                case "drag": Touch(W(a[1], a[2]), W(a[3], a[4]), Frames(F(a[5])), F(a[5])); break;
                case "swipe": Swipe(a[1]); break;
                case "click": Click(a[1]); break;
                case "key": Host.KeysDown.Add(Enum.Parse<KeyCode>(a[1])); Host.Step(); break;
                case "pause": Host.SendMessageToAll("OnApplicationPause", true); break;
                case "resume": Host.SendMessageToAll("OnApplicationPause", false); break;
                case "look": Look(); break;
                default: Host.Emit("error", "unknown command: " + commandLine); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Host.Emit("error", "bad command: " + commandLine);
        }
        return true;
    }

    static float F(string s)
    {
        return float.Parse(s, Inv);
    }

    static int Frames(float seconds)
    {
        // Rounds to whole frames and never returns fewer than one: 0.2 s with frames of 0.02 s
        // gives 10, and 0.001 s still gives 1.
        return Math.Max(1, (int)Math.Round(seconds / Host.FrameDuration));
    }

    static Vector2 W(string x, string y)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(F(x), F(y), 0));
        return new Vector2(p.x, p.y);
    }

    static void Frame(TouchPhase phase, Vector2 pos, Vector2 delta)
    {
        // Touches is emptied before and after the step, so the touch exists for that one step
        // only.
        Host.Touches.Clear();
        Host.Touches.Add(new Touch { fingerId = 0, phase = phase, position = pos, deltaPosition = delta });
        Host.Step();
        Host.Touches.Clear();
    }

    // A touch from a to b (screen points): Began, then moved frames (or held ones when a == b), then Ended.
    static void Touch(Vector2 a, Vector2 b, int moves, float seconds)
    {
        // When moving, frame i sits i/moves of the way along, with the step from the last point as
        // its delta: 4 moves from x 0 to 8 give x 2, 4, 6, 8, each with delta 2.
        Frame(TouchPhase.Began, a, Vector2.zero);
        if (a == b)
        {
            for (int i = 0; i < Frames(seconds); i++)
                Frame(TouchPhase.Stationary, a, Vector2.zero);
        }
        else
        {
            Vector2 last = a;
            for (int i = 1; i <= moves; i++)
            {
                Vector2 p = Vector2.Lerp(a, b, (float)i / moves);
                Frame(TouchPhase.Moved, p, p - last);
                last = p;
            }
        }
        Frame(TouchPhase.Ended, b, Vector2.zero);
    }

    static void Swipe(string direction)
    {
        Vector3 c = Camera.main.transform.position;
        Vector2 d = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down
            : direction == "left" ? Vector2.left : direction == "right" ? Vector2.right : throw new ArgumentException();
        Vector3 a = Camera.main.WorldToScreenPoint(new Vector3(c.x, c.y, 0));
        // A swipe runs 3 world units from the camera's centre in the chosen direction over 0.2 s.
        Vector3 b = Camera.main.WorldToScreenPoint(new Vector3(c.x + d.x * 3, c.y + d.y * 3, 0));
        Touch(new Vector2(a.x, a.y), new Vector2(b.x, b.y), Frames(0.2f), 0.2f);
    }

    static void Click(string name)
    {
        GameObject go = Live().FirstOrDefault(g => g.name == name);
        if (go == null)
        {
            Host.Emit("error", "no active object " + name);
            return;
        }
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // A Button is tried first, then a Toggle (flipping isOn); otherwise each
        // IPointerClickHandler on the object gets an event with no EventSystem. One Step follows
        // so the effects run.
        if (button != null)
            button.onClick.Invoke();
        else if (toggle != null)
            toggle.isOn = !toggle.isOn;
        else
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
                h.OnPointerClick(new PointerEventData(null));
        Host.Step();
    }

    static IEnumerable<GameObject> Live()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy);
    }

    static string N(float v)
    {
        // Prints up to two decimals and drops trailing zeros: 2 prints 2, 0.5 prints 0.5, 1.234
        // prints 1.23.
        return v.ToString("0.##", Inv);
    }

    static void Look()
    {
        // One header line gives the time scale and audio pause. Then each active object gets one
        // line with its position and whatever Image, Text, Toggle, _Alpha and skin state it has.
        Host.Emit("look", "time scale " + N(Time.timeScale) + (AudioListener.pause ? " audio paused" : " audio on"));
        foreach (GameObject go in Live())
        {
            Vector3 p = go.transform.position;
            string s = go.name + " (" + N(p.x) + ", " + N(p.y) + ")";
            Image image = go.GetComponent<Image>();
            if (image != null)
            {
                Color c = image.color;
                s += " fill " + N(image.fillAmount) + " color " + N(c.r) + "," + N(c.g) + "," + N(c.b) + "," + N(c.a);
                if (image.sprite != null)
                    s += " sprite " + image.sprite.name;
            }
            Text text = go.GetComponent<Text>();
            if (text != null)
                s += " text \"" + text.text + "\"";
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
                s += toggle.isOn ? " on" : " off";
            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer != null && renderer.material.HasProperty("_Alpha"))
                s += " alpha " + N(renderer.material.GetFloat("_Alpha"));
            SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
            if (skeleton != null && skeleton.skeleton.Skin != null)
                s += " skin " + skeleton.skeleton.Skin;
            Host.Emit("look", s);
        }
    }
}
