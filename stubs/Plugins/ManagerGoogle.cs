// Stand-in for the Google ads plug-in's manager (AdMob banner and interstitials): own code written from the game's calls.
using System;
using DG.Tweening;
using FenveFen.IAP;
using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{
    public static ManagerGoogle Instance;
    public static event Action<Vector2, Vector2> OnBannerChanged;
    public static event Action OnInterstitialShown;
    public static event Action OnInterstitialClosed;

    private bool disabled;
    private bool bannerShown;

    // The banner in pixels: 320x50 while shown, zero while ads are off.
    public static Vector2 BannerSize
    {
        get { return Instance != null && Instance.bannerShown ? new Vector2(320, 50) : Vector2.zero; }
    }

    // Bottom centre of the screen.
    public static Vector2 BannerAnchor
    {
        get { return new Vector2(0.5f, 0f); }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        UpdateBanner(true);
    }

    void OnEnable()
    {
        LaboratoryController.OnLevelComplete += ShowInterstitial;
    }

    void OnDisable()
    {
        LaboratoryController.OnLevelComplete -= ShowInterstitial;
    }

    public bool IsAdmobEnabled()
    {
        return !disabled && !BillingManager.IsProductPurchased(BillingManager.Products.SKU_ADMOB);
    }

    public void DisableAdmob()
    {
        disabled = true;
        UpdateBanner(false);
    }

    public void EnableAdmob()
    {
        disabled = false;
        UpdateBanner(false);
    }

    // Tells the listeners when the banner shows or hides (and always when asked to).
    private void UpdateBanner(bool always)
    {
        bool show = IsAdmobEnabled();
        if (show != bannerShown)
            Host.Emit("ad", show ? "banner shown 320x50" : "banner hidden");
        else if (!always)
            return;
        bannerShown = show;
        OnBannerChanged?.Invoke(BannerSize, BannerAnchor);
    }

    private void ShowInterstitial()
    {
        if (!IsAdmobEnabled())
            return;
        Host.Emit("ad", "interstitial shown");
        OnInterstitialShown?.Invoke();
        DOVirtual.DelayedCall(1, CloseInterstitial, true);
    }

    private void CloseInterstitial()
    {
        Host.Emit("ad", "interstitial closed");
        OnInterstitialClosed?.Invoke();
    }
}
