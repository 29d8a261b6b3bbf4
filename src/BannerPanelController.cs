/*
 * Sizes and places a UI panel behind an ad banner, making it larger by a margin proportional to
 * the banner's height. BannerUpdated receives the banner size and anchor and does the work only
 * once the Google manager instance exists and Awake has cached the RectTransform.
 */
using UnityEngine;

public class BannerPanelController : FenveFen.BannerListener
{
    RectTransform panel;
    protected float margin = 0.2f;

    void Awake()
    {
        panel = GetComponent<RectTransform>();
    }

    public float Margin
    {
        get
        {
            return margin;
        }
        set
        {
            margin = value;
            UpdateBannerPanel();
        }
    }

    protected override void BannerUpdated(Vector2 sz, Vector2 anchor)
    {
        if (ManagerGoogle.Instance != null && panel != null)
        {
            // The gap is margin times banner height and is added to both width and height. For
            // example, a 320x50 banner with margin 0.2 gives a gap of 10 and a 330x60 panel.
            float gap = sz.y * margin;
            sz.x += gap;
            sz.y += gap;

            panel.sizeDelta = sz;
            panel.pivot = anchor;
            panel.anchorMax = anchor;
            panel.anchorMin = anchor;
            panel.anchoredPosition = GetPos(gap,anchor);
        }
    }

    /// <summary>
    /// Half the gap is pushed outward only on axes anchored at an edge. Anchor (0.5, 0) with a gap
    /// of 10 gives position (0, -5), which leaves 5 units of margin around the banner on each side.
    /// </summary>
    private Vector2 GetPos(float delta_size,Vector2 pivot)
    {
        delta_size *= 0.5f;
        return new Vector2(GetAxisOffset(delta_size, pivot.x), GetAxisOffset(delta_size, pivot.y));
    }

    private float GetAxisOffset(float offset, float pivot)
    {
        float pos = 0.0f;
        if (pivot == 0)
            pos -= offset;
        else if (pivot == 1)
            pos += offset;
        return pos;
         
    }
}
