/*
 * Shows and hides a popup panel together with its blocker. It scales with a DOTween tween or
 * instantly. When contains_external_links is set, it is registered with ExternalLinksManager while
 * visible. Enabling starts it hidden without animation and subscribes it to CanvasBlocker clicks,
 * which close it. Subclasses can replace the tween, the instant action or the activation step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
    public class DialoguePanel : MonoBehaviour, IExternalLink
    {
        public bool contains_external_links = false;

        public RectTransform pannel;
        public GameObject blocker;
        protected bool pannel_shown;

        public float anim_duration = 0.2f;
        public Ease easing = Ease.InCubic;

        protected virtual void OnEnable()
        {
            ShowPannel(false, false);
            CanvasBlocker.OnClick += OnBlockerClick;
        }

        protected virtual void OnDisable()
        {
            CanvasBlocker.OnClick -= OnBlockerClick;
            // Only a shown panel holds a link, so a panel disabled while shown removes its link
            // here.
            if (pannel_shown) DestroyLink();
        }

        protected virtual void OnBlockerClick()
        {
            ShowPannel(false);
        }


        protected virtual void ShowPannel(bool param, bool use_tween = true)
        {
            pannel_shown = param;
            AnimatePanel(param, use_tween);

            if (pannel_shown)
            {
                CreateLink();
            }
            else
            {
                DestroyLink();
            }
        }

        protected virtual void AnimatePanel(bool show, bool use_tween)
        {
            // Running tweens are killed first. Otherwise a hide still in progress could deactivate
            // the panel through its OnComplete after a new show has begun.
            pannel.DOKill();
            if (use_tween)
            {
                // Objects are activated before a show tween so the scale-up is visible. After a
                // hide, they are deactivated only in OnComplete so the scale-down can play.
                if (show) ActivatePanelObjects(show);
                // SetUpdate(true) runs the tween on unscaled time, so it still plays when
                // Time.timeScale is 0.
                TweenParams t_params = new TweenParams().SetEase(easing).SetUpdate(true).OnComplete(()=>
                {
                    if (!show) ActivatePanelObjects(show);
                });
                TweenAnimation(show,t_params);
            }
            else
            {
                NoTweenAction(show);
                ActivatePanelObjects(show);
            }
        }

        protected virtual Tweener TweenAnimation(bool show,TweenParams tParams)
        {
            return pannel.DOScale(show ? 1 : 0, anim_duration).SetAs(tParams);
        }

        protected virtual void NoTweenAction(bool show)
        {
            pannel.localScale = show ? Vector3.one : Vector3.zero;
        }

        protected virtual void ActivatePanelObjects(bool param)
        {
            pannel.gameObject.SetActive(param);
            blocker.SetActive(param);
        }

        public bool IsStatic
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Show(true) does nothing; only hiding is handled, and it is instant.
        /// </summary>
        public void Show(bool param)
        {
            if (!param)
                ShowPannel(false,false);
        }

        public void CreateLink()
        {
            if (contains_external_links)
                ExternalLinksManager.Instance.AddLink(this);
        }

        public void DestroyLink()
        {
            if (contains_external_links)
                ExternalLinksManager.Instance.DeleteLink(this);
        }
    }
}
