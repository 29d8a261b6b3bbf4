/*
 * Toggles a pause panel with a scale tween and a click blocker behind it. A settings button opens
 * it through OpenSettingsPannel, and any CanvasBlocker click closes it. The flag pannel_shown
 * starts true while the panel is at scale zero, so true means closed and false means open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelPause : MonoBehaviour
{
    public bool usingTimeScale;
    public RectTransform pannel;
    public GameObject blocker;
    bool pannel_shown = true;


    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;

    public void OnEnable()
    {
        // Each enable restarts the panel at scale zero, while pannel_shown keeps its last value.
        pannel.localScale = Vector3.zero;
        CanvasBlocker.OnClick += OnBlockerClick;
    }

    public void OnDisable()
    {
        CanvasBlocker.OnClick -= OnBlockerClick;
    }

    void OnBlockerClick()
    {
        // Every panel hears every blocker; only a shown one closes.
        if (!pannel_shown)
            ShowPannel(true);
    }

    public void OnDestroy()
    {
    }

    void ShowPannel(bool param, bool use_tween = true)
    {

        // PauseManager is told before the tween runs; the flag and blocker change only when it
        // completes.
        if(param)
            PauseManager.Resume(false);
        else
            PauseManager.Pause(false);

        if (use_tween)
            pannel.DOScale(pannel_shown ? 1 : 0, anim_duration).SetEase(easing).OnComplete(() => {
            pannel_shown = param;
            blocker.SetActive(!pannel_shown);
            // Time stops only after the opening tween has finished, so the tween itself still
            // plays.
            if(!param && usingTimeScale)
                Time.timeScale = 0;
        });
        else
            pannel.localScale = Vector3.zero;

    }

    public void OpenSettingsPannel()
    {
        ShowPannel(!pannel_shown);
    }
}
