/*
 * Builds the story scenes in code. Each builder registered under a scene name makes a camera, the
 * scene's controller component and the objects and fields that controller reads, and links buttons
 * to its methods. Persistent runs before the first scene and keeps the loading screen and manager
 * objects across scene loads. The static tables fix the shared layout: corridor lane heights, the
 * colour palette, the recipes that index it, and the tube and flask positions on the test-tube
 * table.
 */
using System.Collections.Generic;
using FenveFen;
using FenveFen.IAP;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Common;

public static class SceneBuilders
{
    /// <summary>
    /// Heights of the four corridor lanes, top to bottom. Doors use lane 0 and the hippo starts on
    /// lane 3.
    /// </summary>
    public static readonly float[] Lanes = { 0.5f, -0.5f, -1.5f, -2.5f };
    public static readonly Color32[] Palette =
    {
        new Color32(230, 40, 40, 255), new Color32(250, 220, 40, 255), new Color32(40, 90, 230, 255),
        new Color32(60, 200, 80, 255), new Color32(240, 240, 240, 255), new Color32(150, 60, 200, 255)
    };
    /// <summary>
    /// Each recipe holds two Palette indexes, cast to int as a level's two colours. For example,
    /// (2, 3) pairs (40, 90, 230) with (60, 200, 80). The five recipes make five levels.
    /// </summary>
    public static readonly Vector2[] Recipes = { new Vector2(0, 1), new Vector2(2, 3), new Vector2(1, 2), new Vector2(4, 5), new Vector2(0, 3) };
    /// <summary>
    /// The flask and the wrong, right and bloopers effects all sit at this point.
    /// </summary>
    public static readonly Vector3 Flask = new Vector3(4, -2, 0);

    /// <summary>
    /// Tubes 0 to 4 land at x -6, -4, -2, 0 and 2, which leaves x 4 for the flask.
    /// </summary>
    public static float TubeX(int i)
    {
        return -6 + 2 * i;
    }

    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("Office", Office);
        Host.RegisterScene("Corridor", Corridor);
        Host.RegisterScene("Elevator", Elevator);
        Host.RegisterScene("nineTh_floor", Lab);
        Host.RegisterScene("Laboratory", Lab);
        Host.RegisterScene("TableWithMicroscope", TableMicroscope);
        Host.RegisterScene("Microscope", Microscope);
        Host.RegisterScene("TableWithTestTubes", TestTubes);
    }

    /// <summary>
    /// Keeps the component's whole object across scene loads and hands the component back, so a
    /// field can be set in the same expression.
    /// </summary>
    static T Keep<T>(T c) where T : Component
    {
        Object.DontDestroyOnLoad(c.gameObject);
        return c;
    }

    public static void Persistent()
    {
        // The loading screen is built hidden, kept across loads and given to the SceneLoader as
        // loading_screen.
        Transform screen = Ui("LoadingScreen").transform;
        UiImage("LoadingIndicator", screen).gameObject.AddComponent<LoadingIndicator>();
        Transform content = Ui("LoadingContent", screen).transform;
        content.gameObject.AddComponent<FadeContentEnabler>();
        Ui("LoadingText", content).AddComponent<Text>().text = "Loading...";
        UiImage("LoadingHippo", content);
        screen.gameObject.SetActive(false);
        Object.DontDestroyOnLoad(screen.gameObject);
        Keep(Obj("SceneLoader", Vector3.zero).AddComponent<SceneLoader>()).loading_screen = screen.gameObject;
        Keep(Obj("KeyListener", Vector3.zero).AddComponent<KeyListener>());
        Keep(Obj("ManagerGoogle", Vector3.zero).AddComponent<ManagerGoogle>());
        Keep(Ui("BannerPanel").AddComponent<BannerPanelController>());
        Keep(Obj("GoogleAnalytics", Vector3.zero).AddComponent<GoogleAnalytics>());
    }

    static Button Clicky(string name, UnityEngine.Events.UnityAction action, Transform parent)
    {
        Button b = UiButton(name, action, parent);
        b.gameObject.AddComponent<ButtonClickSound>();
        return b;
    }

    static Toggle MakeToggle(string name, Transform parent)
    {
        Image image = UiImage(name, parent);
        Toggle toggle = image.gameObject.AddComponent<Toggle>();
        toggle.targetGraphic = image;
        return toggle;
    }

    static void MainMenu()
    {
        MainCamera(new Vector3(0, 0, -10));
        Obj("MainMenu", Vector3.zero).AddComponent<MainMenuController>();
        Transform canvas = Ui("Canvas").transform;
        Clicky("Play", () => SceneLoader.Instance.SwitchToScene(Scenes.Office), canvas);
        SelectMiniGame select = Obj("MiniGames", Vector3.zero, canvas).AddComponent<SelectMiniGame>();
        select.selectScene = Scenes.Laboratory;
        for (int i = 0; i < 4; i++)
        {
            // Copying i gives each lambda its own index; capturing i itself would make every
            // button see its final value, 4.
            int n = i;
            Clicky("MiniGame" + i, () => select.Click(n), canvas);
        }
        string[] names = { "MusicToggle", "SoundToggle", "VibroToggle" };
        for (int i = 0; i < 3; i++)
        {
            Toggle t = MakeToggle(names[i], canvas);
            // The loop index is cast to AudioToggle.Toggles, so the names' order must follow the
            // enum's values 0, 1 and 2.
            t.gameObject.AddComponent<AudioToggle>().ToggleType = (AudioToggle.Toggles)i;
            t.gameObject.AddComponent<ButtonClickSound>();
        }
        LangButton lang = UiImage("LangButton", canvas).gameObject.AddComponent<LangButton>();
        lang.lang_array = new[] { Blank("English"), Blank("Russian") };
        lang.toggles_parrent = Ui("LangToggles", canvas).transform;
        // The group lets only one language toggle be on at a time, and each LangToggle carries its
        // language.
        ToggleGroup group = lang.toggles_parrent.gameObject.AddComponent<ToggleGroup>();
        foreach (Languages.Language l in new[] { Languages.Language.English, Languages.Language.Russian })
        {
            Toggle t = MakeToggle(l.ToString(), lang.toggles_parrent);
            ((Image)t.targetGraphic).sprite = Blank(l.ToString());
            t.group = group;
            t.gameObject.AddComponent<LangToggle>().lang = l;
        }
        Button likeButton = Clicky("Like", null, canvas);
        // Clicky gets no action here because the listener needs the LikeButton, which exists only
        // once it is added.
        likeButton.onClick.AddListener(likeButton.gameObject.AddComponent<LikeButton>().Action);

        GameObject quit = Ui("QuitMenu");
        QuitMenu menu = quit.AddComponent<QuitMenu>();
        // The quit menu's root carries its own GraphicRaycaster and back image. OK and Cancel sit
        // in the panel under that image.
        menu.PanelRaycaster = quit.AddComponent<GraphicRaycaster>();
        menu.BackPanel = UiImage("QuitBack", quit.transform);
        menu.BackObject = menu.BackPanel.gameObject;
        menu.QuitMenuPanel = (RectTransform)Ui("QuitPanel", menu.BackObject.transform).transform;
        Clicky("OK", menu.OkPressed, menu.QuitMenuPanel);
        Clicky("Cancel", menu.CancelPressed, menu.QuitMenuPanel);
    }

    static void Office()
    {
        MainCamera(new Vector3(0, 0, -10));
        OfficePlaygroundController office = Obj("Office", Vector3.zero).AddComponent<OfficePlaygroundController>();
        office.mainAnimation = Skeleton("Doctor", new Vector3(-2, -1, 0));
        office.startingReplica = new[] { "hp-2", "hp-3" };
        office.orderMiniGame = new[] { 0, 1, 2, 3 };
        // SceneBasics runs after the controller exists, because Skip is a method of that
        // controller.
        SceneBasics(office.Skip);
        Transform canvas = Ui("BuyCanvas").transform;
        PanelPause buy = UiImage("BuyPanel", canvas).gameObject.AddComponent<PanelPause>();
        buy.usingTimeScale = true;
        // The buy panel is its own PanelPause panel, with a blocker that starts hidden like the
        // pause blocker.
        buy.pannel = (RectTransform)buy.transform;
        buy.blocker = UiImage("BuyBlocker", canvas).gameObject;
        buy.blocker.AddComponent<CanvasBlocker>();
        buy.blocker.SetActive(false);
        Clicky("Buy", () => BillingManager.Instance.Purchase(BillingManager.Products.SKU_ADMOB), buy.transform);
        office.buyTable = buy;
    }

    static GameObject TrackThing(string name, string tag, float x, int lane, Transform track)
    {
        // Each track thing is a 1 x 0.8 sprite with a collider at x on a lane, tagged by kind and
        // given a skeleton.
        GameObject go = SpriteObj(name, new Vector3(x, Lanes[lane], 0), 1, 0.8f, track, true);
        go.tag = tag;
        go.AddComponent<SkeletonAnimation>();
        return go;
    }

    static void Corridor()
    {
        SceneBasics();
        MainCamera(new Vector3(0, 0, -10));
        CorridorPlayground corridor = Obj("Corridor", Vector3.zero).AddComponent<CorridorPlayground>();
        corridor.track = Obj("Track", Vector3.zero).transform;
        SpriteObj("Floor", new Vector3(0, -1, 5), 40, 6, corridor.track);
        corridor.trackObstacles = Obj("TrackObstacles", Vector3.zero).transform;
        // No track points or obstacle pool are set; both arrays are empty, not null.
        corridor.pointsTrack = new Transform[0];
        corridor.poolObstcle = new Obstacle[0];
        corridor.passedWay = SpriteObj("PassedWay", new Vector3(-4, 4.3f, 0), 0.4f, 0.4f).transform;
        corridor.passedFill = UiImage("PassedFill", Ui("Canvas").transform);
        corridor.passedFill.fillAmount = 0;

        // The hippo starts at x -12 on the bottom lane, with its target 1.2 units ahead.
        HippoController hippo = Obj("Hippo", new Vector3(-12, Lanes[3], -4.4f)).AddComponent<HippoController>();
        hippo.hipponAnimations = hippo.gameObject.AddComponent<SkeletonAnimation>();
        hippo.hippoTransform = hippo.transform;
        hippo.corridorLines = Lanes;
        hippo.target = Obj("Target", new Vector3(-10.8f, Lanes[3], -4.4f), hippo.transform).transform;
        hippo.fx = Obj("HitFx", hippo.transform.position, hippo.transform).AddComponent<ParticleSystem>();
        corridor.hippo = hippo;

        // Eleven doors stand every 14 units from x 14 to 154 on lane 0, and one obstacle follows
        // each door 7 units on. When i % 3 == 2 (i = 2, 5, 8), the obstacle is a patient with
        // isPatient and isDinamic set, on lane (i / 3) % 3 + 1, that is 1, 2 and 3. Otherwise (i +
        // 1) % 3 + 1 alternates lanes 2 and 3: i = 0 gives 2 and i = 1 gives 3.
        for (int i = 0; i < 11; i++)
        {
            float x = 14 + 14 * i;
            TrackThing("Door" + i, "door", x, 0, corridor.trackObstacles).AddComponent<DoorController>();
            if (i % 3 == 2)
            {
                Obstacle patient = TrackThing("Patient" + i, "patient", x + 7, (i / 3) % 3 + 1, corridor.trackObstacles).AddComponent<Obstacle>();
                patient.isPatient = patient.isDinamic = true;
            }
            else
            {
                TrackThing("Obstacle" + i, "subject", x + 7, (i + 1) % 3 + 1, corridor.trackObstacles).AddComponent<Obstacle>();
            }
        }

        // The elevator at x 166 comes after the last obstacle at 161 and is parented with the
        // obstacles. Its call indicator sits one unit right of it and two up.
        ElevatorController elevator = Obj("Elevator", new Vector3(166, 1, 0), corridor.trackObstacles).AddComponent<ElevatorController>();
        elevator.mainAnimation = elevator.gameObject.AddComponent<SkeletonAnimation>();
        elevator.indecator = SpriteObj("CallIndicator", new Vector3(167, 3, 0), 0.3f, 0.3f, elevator.transform);
        corridor.elevator = elevator;
        corridor.elevatorTR = elevator.transform;
    }

    static void Elevator()
    {
        Camera cam = MainCamera(new Vector3(0, 0, -10));
        // The table gets the camera's transform, a text for the floor number, an indicator and the
        // door. Skip is wired once the table exists.
        ElevetorNumberTable table = Obj("ElevatorTable", Vector3.zero).AddComponent<ElevetorNumberTable>();
        table.number = Ui("FloorNumber", Ui("Canvas").transform).AddComponent<Text>();
        table.cam = cam.transform;
        table.ind = SpriteObj("FloorIndicator", new Vector3(0, 3, 0), 0.5f, 0.5f);
        table.elevatorDoor = SpriteObj("ElevatorDoor", new Vector3(0, 0, 0), 8, 10).transform;
        SceneBasics(table.Skip);
    }

    static void Lab()
    {
        MainCamera(new Vector3(0, 0, -10));
        LaboratoryController lab = Obj("Laboratory", Vector3.zero).AddComponent<LaboratoryController>();
        lab.hippoAnimation = Skeleton("Hippo", new Vector3(-3, -2, 0));
        lab.personageAnimation = Skeleton("Personage", new Vector3(3, -2, 0));
        SceneBasics(lab.Skip);
    }

    static void TableMicroscope()
    {
        SceneBasics();
        MainCamera(new Vector3(0, 0, -10));
        TableWithMicroscope table = Obj("TableWithMicroscope", Vector3.zero).AddComponent<TableWithMicroscope>();
        table.tableAnimation = Skeleton("Table", Vector3.zero);
        // SkeletonAnimation.Lengths gets 7 for each of the three idle clip names.
        foreach (string a in new[] { "IdleFeces", "IdleBlood", "IdleUrine" })
            SkeletonAnimation.Lengths[a] = 7;
    }

    static FotoBadMicrobe Foto(string name, Vector3 pos)
    {
        FotoBadMicrobe foto = Obj(name, pos).AddComponent<FotoBadMicrobe>();
        // Body and eyes are two skeletons at the photo's position, both children of it.
        foto.microbeAn = Skeleton(name + "Body", pos, foto.transform);
        foto.microbeEyes = Skeleton(name + "Eyes", pos, foto.transform);
        return foto;
    }

    static Microbe MakeMicrobe(string name, Vector3 pos, bool evil)
    {
        // A 1 x 1 collider and a Rigidbody2D let the microbe move and collide inside the walls
        // built below.
        GameObject go = SpriteObj(name, pos, 1, 1, null, true);
        Microbe m = go.AddComponent<Microbe>();
        m._rigidbody = go.AddComponent<Rigidbody2D>();
        m.body = Skeleton(name + "Body", pos, go.transform);
        m.eyes = Skeleton(name + "Eyes", pos, go.transform);
        m.isEvilMicrobe = evil;
        return m;
    }

    static void Microscope()
    {
        SceneBasics();
        Camera cam = MainCamera(new Vector3(0, 0, -10));
        // CenterScreen and Ring are children of the camera, so they keep their place on screen
        // when the camera moves. The Microscope component sits on the camera itself.
        cam.gameObject.AddComponent<Microscope>();
        MicroscopePlayground play = Obj("MicroscopePlayground", Vector3.zero).AddComponent<MicroscopePlayground>();
        play.centerScreen = Obj("CenterScreen", Vector3.zero, cam.transform).transform;
        Transform canvas = Ui("Canvas").transform;
        play.ringDelight = UiImage("RingDelight", canvas);
        // The delight ring starts empty and the flash starts hidden.
        play.ringDelight.fillAmount = 0;
        play.ring = SpriteObj("Ring", Vector3.zero, 2, 2, cam.transform).transform;
        play.flash = UiImage("Flash", canvas).gameObject;
        play.flash.SetActive(false);
        play.foto = Foto("Foto", new Vector3(5, 3.2f, 0));
        play.badMicrobe = MakeMicrobe("BadMicrobe", new Vector3(4, -2, 0), true);
        play.badMicrobe.ring = UiImage("BadMicrobeRing", canvas);
        // Three good microbes are made but not stored. Only the bad one is handed to the
        // playground, with its own UI ring.
        Vector3[] good = { new Vector3(-5, 2, 0), new Vector3(-3, -3, 0), new Vector3(6, 4, 0) };
        for (int i = 0; i < good.Length; i++)
            MakeMicrobe("Microbe" + i, good[i], false);
        // The scene's edge: a microbe's centre stays within x -8..8, y -4..4, where the camera can follow it.
        Walls(Vector3.zero, 17, 9);
    }

    static Image Fill(string name, Transform parent, float fill)
    {
        Image image = UiImage(name, parent);
        image.fillAmount = fill;
        return image;
    }

    static void TestTubes()
    {
        SceneBasics();
        MainCamera(new Vector3(0, 0, -10));
        LaboratoryTableController table = Obj("LabTable", Vector3.zero).AddComponent<LaboratoryTableController>();
        // One level per recipe, in the same order.
        table.levels = new LaboratoryTableController.RecLevel[Recipes.Length];
        for (int i = 0; i < Recipes.Length; i++)
            table.levels[i] = new LaboratoryTableController.RecLevel { numberColor1 = (int)Recipes[i].x, numberColor2 = (int)Recipes[i].y };
        table.colors = Palette;
        table.bottles = new TestTube[5];
        for (int i = 0; i < 5; i++)
        {
            TestTube tube = SpriteObj("Tube" + i, new Vector3(TubeX(i), -2, 0), 0.8f, 2, null, true).AddComponent<TestTube>();
            // Each tube's colour image starts full, while the flask's slots and result start
            // empty.
            tube.colorObj = Fill("Tube" + i + "Color", tube.transform, 1);
            tube.gameObject.AddComponent<TouchDownRoute>().onTouchDown = tube.OnTouchDown;
            table.bottles[i] = tube;
        }
        EmptyBottle flask = SpriteObj("Flask", Flask, 1.5f, 2, null, true).AddComponent<EmptyBottle>();
        flask.gameObject.AddComponent<TouchDownRoute>().onTouchDown = flask.OnTouchDown;
        flask.colorSlot_1 = Fill("FlaskSlot1", flask.transform, 0);
        flask.colorSlot_2 = Fill("FlaskSlot2", flask.transform, 0);
        flask.result = Fill("FlaskResult", flask.transform, 0);
        // The hand starts at world y 13, well above the camera's view, which reaches y 5 at
        // orthographic size 5.
        flask.hand = SpriteObj("Hand", new Vector3(-8, 13, 0), 1, 1, flask.transform).transform;
        table.mainBottle = flask;
        table.fotoWantedMicrobe = Foto("WantedMicrobe", new Vector3(6, 3, 0));
        // The pipette waits at y 5.6, just above that top edge.
        table.pipette = SpriteObj("Pipette", new Vector3(0, 5.6f, 0), 0.3f, 2).AddComponent<Pipette>();
        table.pipette.colorOj = Fill("PipetteColor", table.pipette.transform, 0);
        table.wrongChoice = Obj("WrongFx", Flask).AddComponent<ParticleSystem>();
        table.rightChoice = Obj("RightFx", Flask).AddComponent<ParticleSystem>();
        table.bloopers = Obj("Bloopers", Flask).AddComponent<Bloopers>();
        table.bloopers.particleBloopers1 = Bloop("Bloop1", table.bloopers.transform);
        table.bloopers.particleBloopers2 = Bloop("Bloop2", table.bloopers.transform);
        table.degreeMix = Fill("DegreeMix", Ui("Canvas").transform, 0);
    }

    static Bloopers.SetParticle Bloop(string name, Transform parent)
    {
        // Each set is a main particle system at the parent's position, with two child systems for
        // its drops.
        Bloopers.SetParticle set = new Bloopers.SetParticle();
        set.main = Obj(name, parent.position, parent).AddComponent<ParticleSystem>();
        set.childrens = new ParticleSystem[2];
        for (int i = 0; i < 2; i++)
            set.childrens[i] = Obj(name + "Drop" + i, parent.position, set.main.transform).AddComponent<ParticleSystem>();
        return set;
    }
}

// Does what an EasyTouch quick-touch component wired in the inspector does: a touch that starts on this
// object's collider calls the method it was given (TestTube.OnTouchDown, EmptyBottle.OnTouchDown).
public class TouchDownRoute : MonoBehaviour
{
    /// <summary>
    /// TestTubes assigns this just after AddComponent, which has already run OnEnable and
    /// subscribed.
    /// </summary>
    public System.Action onTouchDown;

    void OnEnable()
    {
        // Subscribing in OnEnable and leaving in OnDisable keeps the handler attached only while
        // the component is enabled, and detaches it once the component is destroyed.
        EasyTouch.On_TouchStart += TouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= TouchStart;
    }

    void TouchStart(Gesture gesture)
    {
        // Every touch start reaches every route, but only the route whose object was picked acts.
        if (gesture.pickedObject == gameObject)
            onTouchDown();
    }
}
