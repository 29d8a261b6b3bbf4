// Stand-in for Unity's UI components (UnityEngine.UI): own code written from the game's calls. Nothing is drawn;
// the components keep their state and raise their events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        private float m_FillAmount = 1;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        protected bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool m_IsOn;
        private ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (value != null && m_IsOn && IsActive())
                {
                    value.NotifyToggleOn(this);
                }
            }
        }

        // Changes raise onValueChanged; in a group that does not allow switching off, the last toggle on stays on.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value || (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)))
                {
                    return;
                }
                m_IsOn = value;
                if (value && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
            {
                isOn = !isOn;
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>())
            {
                if (t != toggle && t.group == this && t.isOn)
                {
                    return true;
                }
            }
            return false;
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>())
            {
                if (t != toggle && t.group == this)
                {
                    t.isOn = false;
                }
            }
        }
    }

    /// <summary>
    /// Empty; Unity's GraphicRaycaster finds the UI graphics under the pointer for the event
    /// system, while this one does no hit testing.
    /// </summary>
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
