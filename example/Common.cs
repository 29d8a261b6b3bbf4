/*
 * Builds placeholder scene objects from code: sized blank sprites, positioned game objects with
 * optional box colliders, UI elements under RectTransforms, Spine skeletons, an orthographic main
 * camera and rings of walls. The helpers stack, so UiButton goes through UiImage and Ui, and
 * SpriteObj goes through Obj and Blank, and each gives the object and its sprite the same name.
 * SceneBasics uses them to give a scene its tutorial prefabs and a canvas with pause controls,
 * then returns the TutorialController to the caller.
 */
using FenveFen;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Common
{
    public static Sprite Blank(string name, float w = 1, float h = 1)
    {
        // The sprite has no texture. Its rect is w*100 by h*100 pixels at 100 pixels per unit, so
        // it spans w by h world units: w 2 and h 0.5 give a 200 x 50 rect, 2 x 0.5 units, pivoted
        // at its centre.
        Sprite sprite = Sprite.Create(null, new Rect(0, 0, w * 100, h * 100), new Vector2(0.5f, 0.5f), 100);
        sprite.name = name;
        return sprite;
    }

    public static GameObject Obj(string name, Vector3 pos, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Parenting keeps local values and the world position is set after it, so pos is a world
        // position whatever the parent.
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.position = pos;
        return go;
    }

    public static GameObject SpriteObj(string name, Vector3 pos, float w, float h, Transform parent = null, bool collider = false)
    {
        GameObject go = Obj(name, pos, parent);
        go.AddComponent<SpriteRenderer>().sprite = Blank(name, w, h);
        if (collider)
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    public static GameObject Ui(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    public static Image UiImage(string name, Transform parent = null)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        image.sprite = Blank(name);
        return image;
    }

    public static Button UiButton(string name, UnityAction onClick, Transform parent = null)
    {
        Button button = UiImage(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    public static SkeletonAnimation Skeleton(string name, Vector3 pos, Transform parent = null)
    {
        return Obj(name, pos, parent).AddComponent<SkeletonAnimation>();
    }

    public static Camera MainCamera(Vector3 pos, float orthoSize = 5)
    {
        GameObject go = Obj("Main Camera", pos);
        // The tag lets Camera.main find this camera, and Player uses Camera.main to turn world
        // points into screen points.
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = orthoSize;
        return cam;
    }

    // Four BoxCollider2D walls round a rectangle (its inner size w x h), so that bodies inside bounce off them.
    public static void Walls(Vector3 centre, float w, float h)
    {
        // Each wall is one unit thick and centred half a unit outside the inner edge, so its inner
        // face lies on that edge. The top and bottom walls run w + 2 so they cover the corners.
        // For w 17 and h 9, the top wall sits at y 5 and is 19 units long.
        SpriteObj("WallTop", centre + new Vector3(0, h / 2 + 0.5f, 0), w + 2, 1, null, true);
        SpriteObj("WallBottom", centre + new Vector3(0, -h / 2 - 0.5f, 0), w + 2, 1, null, true);
        SpriteObj("WallLeft", centre + new Vector3(-w / 2 - 0.5f, 0, 0), 1, h + 2, null, true);
        SpriteObj("WallRight", centre + new Vector3(w / 2 + 0.5f, 0, 0), 1, h + 2, null, true);
    }

    // The pieces every playing scene has. A scene whose controller asks for hints in its Start makes them first,
    // so that the TutorialController has read the ended tutorials by then.
    public static TutorialController SceneBasics(UnityAction skip = null)
    {
        TutorialController tutorial = Obj("Tutorial", Vector3.zero).AddComponent<TutorialController>();
        tutorial.fingerPrefab = Host.Prefab(Obj("Finger", Vector3.zero));
        tutorial.fingerPrefab.AddComponent<SpriteRenderer>().sprite = Blank("Finger");
        tutorial.arrowPrefab = Host.Prefab(Obj("Arrow", Vector3.zero));
        SpriteObj("ArrowSprite", Vector3.zero, 1, 0.5f, tutorial.arrowPrefab.transform);
        tutorial.arrow = Host.Prefab(Obj("SwipeArrow", Vector3.zero));
        tutorial.arrow.AddComponent<SpriteRenderer>().sprite = Blank("SwipeArrow", 0.5f, 1);

        Transform canvas = Ui("Canvas").transform;
        PanelPause pause = Ui("PauseController", canvas).AddComponent<PanelPause>();
        pause.usingTimeScale = true;
        // Ui gave the image a RectTransform, so the cast holds.
        pause.pannel = (RectTransform)UiImage("PausePanel", canvas).transform;
        pause.blocker = UiImage("Blocker", canvas).gameObject;
        pause.blocker.AddComponent<CanvasBlocker>();
        pause.blocker.SetActive(false);
        UiButton("Pause", pause.OpenSettingsPannel, canvas).gameObject.AddComponent<ButtonClickSound>();
        if (skip != null)
            UiButton("Skip", skip, canvas).gameObject.AddComponent<ButtonClickSound>();
        return tutorial;
    }
}
