/*
 * Binds a toggle button to the music, sound or vibration setting in GameSettings. The toggle's on
 * state means the setting is disabled. On enable the toggle is set from the stored setting, and
 * user changes write the inverse back.
 */
using UnityEngine;

namespace FenveFen
{
    public class AudioToggle : ToggleButton
    {
        public enum Toggles { Music=0,Sounds,Vibro }
        public Toggles ToggleType;

        private bool active;

        protected override void Awake()
        {
            base.Awake();
            // Music toggle is hidden
            if (ToggleType == Toggles.Music) gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            SetValues();
        }

        private void SetValues()
        {
            // active is cleared while SetToggle runs, so any OnValueChanged raised by that
            // programmatic change is ignored rather than written back. It is set again afterwards.
            active = false;
            bool enabled = false;
            switch (ToggleType)
            {
                case Toggles.Music:
                    enabled = !GameSettings.IsMusicEnabled();
                    break;
                case Toggles.Sounds:
                    enabled = !GameSettings.IsSoundsEnabled();
                    break;
                case Toggles.Vibro:
                    enabled = !GameSettings.IsVibroEnabled();
                    break;
            }
            SetToggle(enabled);
            active = true;
        }

        /// <summary>
        /// param true means off. For example, switching the Vibro toggle on calls
        /// EnableVibro(false).
        /// </summary>
        protected override void OnValueChanged(bool param)
        {
            if (active)
            {
                switch (ToggleType)
                {
                    case Toggles.Music:
                        GameSettings.EnableMusic(!param);
                        break;
                    case Toggles.Sounds:
                        GameSettings.EnableSounds(!param);
                        break;
                    case Toggles.Vibro:
                        GameSettings.EnableVibro(!param);
                        break;
                }
            }
        }
    }
}
