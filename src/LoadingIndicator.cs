/*
 * Mirrors scene-loading progress in an Image's fill amount. It resets the fill to 0 on enable and
 * follows SceneLoader.OnLoadProgressChange while enabled.
 */
using UnityEngine;
using FenveFen;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LoadingIndicator : MonoBehaviour {

    Image indicator;

    void Awake ()
    {
        indicator = GetComponent<Image>();
    }

    void UpdateIndicator (float progress)
    {
        if (indicator != null)
        {
            // Unity clamps fillAmount to the range 0 to 1.
            indicator.fillAmount = progress;
        }
    }

    void OnEnable ()
    {
        UpdateIndicator(0f);
        SceneLoader.OnLoadProgressChange += UpdateIndicator;
    }

    void OnDisable ()
    {
        SceneLoader.OnLoadProgressChange -= UpdateIndicator;
    }
}
