using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// While enabled, hears the ad banner's changes and hands each to BannerUpdated; enabling
    /// hands on the banner as it is now.
    /// </summary>
    public abstract class BannerListener : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
            ManagerGoogle.OnBannerChanged += BannerUpdated;
            UpdateBannerPanel();
        }

        protected virtual void OnDisable()
        {
            ManagerGoogle.OnBannerChanged -= BannerUpdated;
        }

        public void UpdateBannerPanel()
        {
            BannerUpdated(ManagerGoogle.BannerSize, ManagerGoogle.BannerAnchor);
        }

        protected abstract void BannerUpdated(Vector2 size, Vector2 anchor);
    }
}
