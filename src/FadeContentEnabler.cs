/*
 * Hides every direct child when enabled and shows them again on the first scene-load progress
 * report above zero. It follows SceneLoader's progress event only while enabled.
 */
using UnityEngine;
using FenveFen;

public class FadeContentEnabler : MonoBehaviour {

    GameObject[] children;

    void Awake ()
    {
        // Children are cached once, in Awake, so children added later are never toggled.
        children = new GameObject[transform.childCount];

        for(int i = 0; i < children.Length; ++i)
        {
            children[i] = transform.GetChild(i).gameObject;
        }
    }

    void OnEnable ()
    {
        EnableChildren(false);
        SceneLoader.OnLoadProgressChange += OnLoadProgressChange;
    }

    void OnDisable ()
    {
        SceneLoader.OnLoadProgressChange -= OnLoadProgressChange;
    }

    void OnLoadProgressChange (float progress)
    {
        if (progress > 0f)
        {
            EnableChildren(true);
        }
    }

    void EnableChildren (bool param)
    {
        for(int i = 0; i < children.Length; ++i)
        {
            children[i].SetActive(param);
        }
    }
}
