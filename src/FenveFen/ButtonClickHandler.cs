/*
 * Serves as a base for button behaviours. Awake caches the RectTransform and Button, routes clicks
 * to the virtual OnButtonClick, switches any Animator to unscaled time and centres the pivot when
 * center_pivot is set. Subclasses that override Awake must call base.Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
    [RequireComponent(typeof(Button))]
    public class ButtonClickHandler : MonoBehaviour
    {
        protected Button button;
        protected RectTransform rectTransform;
        public bool center_pivot = true;

        protected virtual void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            // Get BUtton
            button = GetComponent<Button>();
            // Set Listener
            button.onClick.AddListener(OnButtonClick);
            // Fix animator
            Animator animator = GetComponent<Animator>();
            if (animator != null)
            {
                // Unscaled time keeps button animations playing while Time.timeScale is 0.
                animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            }
            // Center pivot
            if (center_pivot)
            {
                rectTransform.CenterPivot();
            }
        }

        protected virtual void OnButtonClick() { }
    }
}
