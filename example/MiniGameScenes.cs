using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Common;

// The scenes of the lab's mini-games and the dust-wiping pair: only the objects, values and placeholder art
// that their scripts use, as the inspector would have set them. Every rule stays in src/.
public static class MiniGameScenes
{
    public static void Register()
    {
        Host.RegisterScene("OpenMicroscope", OpenMicroscope);
        Host.RegisterScene("OperatingRoom", OperatingRoom);
        Host.RegisterScene("OperatingScannerAndLaser", ScannerAndLaser);
        Host.RegisterScene("Microscope_microbiologist_protection", Protection);
        Host.RegisterScene("Microscope_microbiologist_attack", Attack);
        Host.RegisterScene("Cleaning", Cleaning);
    }

    static SkeletonAnimation Child(string name, Transform parent)
    {
        return Skeleton(name, parent.position, parent);
    }

    // A prefab root (asset) with a blank sprite and, when collider is set, a box of the sprite's size.
    static GameObject PrefabSprite(string name, float w, float h, bool collider)
    {
        GameObject go = Host.Prefab(Obj(name, Vector3.zero));
        go.AddComponent<SpriteRenderer>().sprite = Blank(name, w, h);
        if (collider)
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static Transform Point(string name, Vector3 pos, Transform parent = null)
    {
        return Obj(name, pos, parent).transform;
    }

    // Mini-game 0, last part: the pipette's sight dragged onto the evil microbe spatters it with the mixture.
    static void OpenMicroscope()
    {
        MainCamera(new Vector3(0, 0, -10));
        SceneBasics();
        Transform canvas = Ui("Canvas").transform;
        SpriteObj("Slide", new Vector3(0, 0, 2), 6, 6);
        OpenMicroscopePlayground play = Obj("OpenMicroscope", Vector3.zero).AddComponent<OpenMicroscopePlayground>();
        play.colorMixture = new Color32(60, 200, 80, 255);

        FotoBadMicrobe foto = Obj("Foto", new Vector3(-6.5f, 3, 0)).AddComponent<FotoBadMicrobe>();
        foto.microbeAn = Child("FotoBody", foto.transform);
        foto.microbeEyes = Child("FotoEyes", foto.transform);
        foto.useStartTransform = true;
        play.foto = foto;

        // The drop on the slide: walls round it keep the microbe drifting within reach of the sight.
        Walls(Vector3.zero, 3.6f, 3.6f);
        GameObject microbe = SpriteObj("BadMicrobe", Vector3.zero, 1, 1, null, true);
        MicrobeInNewArea bad = microbe.AddComponent<MicrobeInNewArea>();
        bad._rigidbody = microbe.AddComponent<Rigidbody2D>();
        bad.isEvilMicrobe = true;
        bad.body = Obj("Body", Vector3.zero, microbe.transform);
        bad.bodyAn = Child("BadMicrobeBody", bad.body.transform);
        bad.eyes = Child("BadMicrobeEyes", bad.body.transform);
        GameObject spot = SpriteObj("Spot", Vector3.zero, 0.8f, 0.8f, microbe.transform);
        bad.spot = spot.transform;
        bad.spotSprite = spot.GetComponent<SpriteRenderer>();
        bad.plasma = Obj("Plasma", Vector3.zero, microbe.transform).AddComponent<ParticleSystem>();
        bad.dxKill = Obj("KillFx", Vector3.zero, microbe.transform).AddComponent<ParticleSystem>();
        play.badMicrobe = bad;

        PipetteInOpenMicro pipette = SpriteObj("Pipette", new Vector3(5, -1, 0), 0.4f, 2).AddComponent<PipetteInOpenMicro>();
        pipette.sight = Point("Sight", new Vector3(5, -2, 0), pipette.transform);
        pipette.drib = SpriteObj("Drop", new Vector3(5.9f, -0.2f, 0), 0.3f, 0.3f, pipette.transform);
        pipette.spriteDrib = pipette.drib.GetComponent<SpriteRenderer>();
        pipette.colorOBJ = UiImage("PipetteColor", canvas);
        play.pipette = pipette;
    }

    // Mini-game 1: each organ in turn is marked; tapping it zooms in and the tray's patch that fits its hole
    // covers it. Organ i has holes numbered 2i+1 (variant 1) and 2i+2 (variant 2, used in hard mode only).
    static void OperatingRoom()
    {
        MainCamera(new Vector3(0, 0, -10));
        SceneBasics();
        OperatingRoomPlayground play = Obj("OperatingRoom", Vector3.zero).AddComponent<OperatingRoomPlayground>();
        SpriteObj("Patient", new Vector3(0, 0, 2), 14, 8);
        string[] names = { "Heart", "Lungs", "Stomach" };
        play.organs = new InternalOrgan[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            Vector3 pos = new Vector3(-4 + 4 * i, 0, 0);
            GameObject go = SpriteObj(names[i], pos, 2, 2, null, true);
            for (int h = 0; h < 2; h++)
            {
                Vector3 at = pos + (h == 0 ? new Vector3(-0.4f, 0.3f, -0.1f) : new Vector3(0.4f, -0.4f, -0.1f));
                GameObject hole = SpriteObj(names[i] + "Hole" + (h + 1), at, 0.5f, 0.5f, go.transform);
                hole.AddComponent<HoleOfOrgane>().numberPatch = 2 * i + h + 1;
                hole.SetActive(false);
            }
            go.AddComponent<Outline>();
            InternalOrgan organ = go.AddComponent<InternalOrgan>();
            organ.zoomPositons = pos;
            play.organs[i] = organ;
        }

        Transform canvas = Ui("Canvas").transform;
        play.tray = UiImage("Tray", canvas).gameObject;
        for (int n = 1; n <= 2 * names.Length; n++)
        {
            Button button = UiButton("Patch" + n, null, play.tray.transform);
            ButtonOfPanel patch = button.gameObject.AddComponent<ButtonOfPanel>();
            patch.number = n;
            patch.numVariant = (n - 1) % 2 + 1;
            button.onClick.AddListener(patch.ButtonPress);
            button.gameObject.AddComponent<ButtonClickSound>();
        }
        Button back = UiButton("Back", null, play.tray.transform);
        back.onClick.AddListener(back.gameObject.AddComponent<ButtonPanelBack>().TrayCancel);
        back.gameObject.AddComponent<ButtonClickSound>();
    }

    // Mini-game 2: germs fly from the edges at one organ; a tap shoots the laser and kills the germ under it.
    static void ScannerAndLaser()
    {
        MainCamera(new Vector3(0, 0, -10));
        SceneBasics();
        LaserAttak game = Obj("LaserAttak", Vector3.zero).AddComponent<LaserAttak>();
        SpriteObj("Scanner", new Vector3(0, 0, 2), 14, 9);

        game.parentObjectOrgans = Obj("Organs", Vector3.zero).transform;
        string[] names = { "Heart", "Liver", "Stomach" };
        Vector3[] at = { new Vector3(-3, 0.5f, 1), new Vector3(0, -1, 1), new Vector3(3, 0.5f, 1) };
        game.organs = new OrganFromBigScanner[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject go = SpriteObj(names[i], at[i], 2, 2, game.parentObjectOrgans);
            // The first seven children are the damage markers that the germs' hits show.
            for (int k = 0; k < 7; k++)
            {
                Vector3 mark = at[i] + new Vector3(Mathf.Cos(k) * 0.6f, Mathf.Sin(k) * 0.6f, -0.1f);
                SpriteObj(names[i] + "Damage" + k, mark, 0.3f, 0.3f, go.transform).SetActive(false);
            }
            OrganFromBigScanner organ = go.AddComponent<OrganFromBigScanner>();
            organ.pivot = Point(names[i] + "Pivot", new Vector3(at[i].x, at[i].y, 0), go.transform);
            game.organs[i] = organ;
        }

        game.setGenerationPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
            game.setGenerationPoints[i] = Point("GermPoint" + i, new Vector3(i % 2 == 0 ? -8.5f : 8.5f, i < 2 ? 4.5f : -2, 0));
        game.prefabOrgan = PrefabSprite("Germ", 1, 1, true);
        game.prefabOrgan.AddComponent<MicrobeFromBigMicroscope>();

        LaserController laser = SpriteObj("Laser", new Vector3(0, -4.5f, 0), 0.6f, 1).AddComponent<LaserController>();
        laser.laserLight = PrefabSprite("LaserBeam", 0.2f, 1, false);
        laser.pointLight = SpriteObj("LaserPoint", laser.transform.position, 0.4f, 0.4f, laser.transform);
        laser.pointLight.SetActive(false);
        game.laser = laser;

        game.ringIndicator = UiImage("RingIndicator");
        Timer timer = Obj("Timer", new Vector3(-7, 3.8f, 0)).AddComponent<Timer>();
        timer.timerRing = UiImage("TimerRing", timer.transform);
        timer.arrow = Point("TimerArrow", timer.transform.position, timer.transform);
        game.timer = timer;

        // The crane's clips: "return" 1 goes down and grabs the organ, lifts it for a new one (ResetOrgan heals
        // it) and puts it back (the second CaptureSelectOrgan sets "return" 2); clip 2 goes up, and its
        // ResetOrgan resumes the game.
        Crane crane = SpriteObj("Crane", new Vector3(0, 12, 0), 1, 6).AddComponent<Crane>();
        crane.tongs = Point("Tongs", new Vector3(0, 9, 0), crane.transform);
        Animator animator = crane.gameObject.AddComponent<Animator>();
        animator.AddEvent("return", 1, 0.5f, "CaptureSelectOrgan");
        animator.AddEvent("return", 1, 1.5f, "ResetOrgan");
        animator.AddEvent("return", 1, 2.5f, "CaptureSelectOrgan");
        animator.AddEvent("return", 2, 1f, "ResetOrgan");
        game.crane = crane;
    }

    static MainMicrobe BigMicrobe(Vector3 pos)
    {
        MainMicrobe main = Obj("MainMicrobe", pos).AddComponent<MainMicrobe>();
        main.microbe = Child("MainMicrobeBody", main.transform);
        main.centerHead = Point("Head", pos + new Vector3(0.3f, 0.3f, 0), main.transform);
        return main;
    }

    // Mini-game 3, first part: bacteria bounce round the field and are eaten when they reach the microbe;
    // tapped treats are fed to it.
    static void Protection()
    {
        MainCamera(new Vector3(0, 0, -10));
        SceneBasics();
        MicroscopeMicrobiologist game = Obj("Microbiologist", Vector3.zero).AddComponent<MicroscopeMicrobiologist>();
        SpriteObj("Field", new Vector3(0, 0, 2), 17, 9);
        Walls(Vector3.zero, 17, 9);
        game.mainMicrobe = BigMicrobe(Vector3.zero);

        GameObject bacterium = PrefabSprite("Bacterium", 0.8f, 0.8f, true);
        PhisicsBacteria bacteria = bacterium.AddComponent<PhisicsBacteria>();
        bacteria._rigidbody = bacterium.AddComponent<Rigidbody2D>();
        bacteria.body = Child("BacteriumBody", bacterium.transform);
        bacteria.eyes = Child("BacteriumEyes", bacterium.transform);
        game.prefabBacteria = bacterium;
        game.generationPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
            game.generationPoints[i] = Point("BacteriaPoint" + i, new Vector3(i % 2 == 0 ? -7 : 7, i < 2 ? 3.5f : -3.5f, 0));

        GameObject treat = PrefabSprite("Treat", 1, 1, true);
        treat.AddComponent<Animator>();
        treat.AddComponent<tortik>().sprite = treat.GetComponent<SpriteRenderer>();
        game.prefabTortik = treat;
        game.treatPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
            game.treatPoints[i] = Point("TreatPoint" + i, new Vector3(i % 2 == 0 ? -4 : 4, i < 2 ? 2.5f : -2.5f, -1));
    }

    // Mini-game 3, second part: microbes run right to left along four lanes; the big one follows the touch's
    // height and eats those it meets.
    static void Attack()
    {
        MainCamera(new Vector3(0, 0, -10));
        SceneBasics();
        MicrobeAtakPlayground game = Obj("MicrobeAttack", Vector3.zero).AddComponent<MicrobeAtakPlayground>();
        SpriteObj("Field", new Vector3(0, 0, 2), 17, 9);
        float[] lanes = { 2.8f, 1, -0.8f, -2.5f };
        game.lines = new List<Transform>();
        foreach (float y in lanes)
            game.lines.Add(Point("Line" + game.lines.Count, new Vector3(9.5f, y, 0)));
        game.speed = 5;
        game.mainMicrobe = BigMicrobe(new Vector3(-4, lanes[1], 0));

        GameObject microbe = PrefabSprite("LaneMicrobe", 0.8f, 0.8f, false);
        MicrobeForMiniGame4 runner = microbe.AddComponent<MicrobeForMiniGame4>();
        runner.animationBody = Child("LaneMicrobeBody", microbe.transform);
        runner.animationEye = Child("LaneMicrobeEyes", microbe.transform);
        game.prefabMicroe = microbe;

        game.pointInfoCarte = SpriteObj("InfoCard", new Vector3(-6.5f, 3.5f, 0), 2.5f, 2).transform;
        game.pointFoto = Point("WantedFoto", game.pointInfoCarte.position);
        game.pointFoto.localScale = Vector3.one * 60;
        game.microbeOfFoto = Child("WantedBody", game.pointFoto);
        game.eyeOfFoto = Child("WantedEyes", game.pointFoto);
        game.indicator = UiImage("Indicator", Ui("Canvas").transform);
    }

    // The dust-wiping pair: the mask camera draws the eraser's holes into its render texture, and the
    // picture shows once 90% of it is clean.
    static void Cleaning()
    {
        MainCamera(new Vector3(0, 0, -10));
        SceneBasics();
        Obj("InputManager", Vector3.zero).AddComponent<InputManager>();
        Obj("Cleaning", Vector3.zero).AddComponent<Cleaning>();
        SpriteObj("Picture", new Vector3(0, 0, 1), 17.8f, 10);

        Camera maskCamera = Obj("MaskCamera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        maskCamera.orthographic = true;
        maskCamera.enabled = false;
        maskCamera.targetTexture = new RenderTexture(100, 75, 0);
        MaskCamera mask = maskCamera.gameObject.AddComponent<MaskCamera>();
        mask.mask_camera = maskCamera;
        mask.dust = SpriteObj("Dust", Vector3.zero, 5, 3);
        mask.eraser_material = new Material();
        mask.eraser_material.mainTexture = new Texture2D(16, 16);
    }
}
