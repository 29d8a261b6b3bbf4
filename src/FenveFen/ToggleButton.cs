using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
    /// <summary>
    /// Base of the setting toggles: hands each change of the object's Toggle to OnValueChanged.
    /// </summary>
    public abstract class ToggleButton : MonoBehaviour
    {
        protected Toggle toggle;

        protected virtual void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        protected abstract void OnValueChanged(bool param);

        public void SetToggle(bool param)
        {
            toggle.isOn = param;
        }
    }
}
