/*
 * Shows the current language's icon on an Image. An editor context-menu command builds one toggle
 * per language icon under a parent object. Icons are matched to languages by sprite name and
 * stored as a map from language to array index. While enabled, the button follows
 * Languages.OnLangChange to swap its sprite. Each LangToggle sets the game language when switched
 * on and hides itself for languages missing from Languages.languages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
    [RequireComponent(typeof(Image))]
     public class LangButton : MonoBehaviour
    {
        // Список спрайтов иконок языков, каждая иконка должна иметь имя соответствующее языку
        public Sprite[] lang_array;

        // Словарь иконок языков
        private Dictionary<Languages.Language, int> lang_icons;

        // Картинка отображающая
        Image img;

        public Transform toggles_parrent;
        public GameObject toggle_prefab;

        [ContextMenu("SpawnAllToggles")]
        private void SpawnToggles()
        {
            if (toggles_parrent != null && toggle_prefab != null)
            {
                // Если список иконок пуст заполняем его
                if (lang_icons == null)
                {
                    // lang_icons is still null when Awake has not run, for example when the
                    // command is used in edit mode, so it is built here.
                    ParseIcons();
                }

                // Очищаем содержимое родительского объекта
                for (int i = toggles_parrent.childCount-1; i >=0 ; i--)
                {
                    // Children are removed from the last index down. DestroyImmediate removes each
                    // one at once, and counting upward would shift the remaining indices.
                    DestroyImmediate(toggles_parrent.GetChild(i).gameObject);
                }

                ToggleGroup group = toggles_parrent.GetComponent<ToggleGroup>();

                // Создаём переключатели для каждого языка
                foreach (KeyValuePair<Languages.Language, int> pair in lang_icons)
                {
                    GameObject toggle_obj = Instantiate(toggle_prefab);
                    toggle_obj.name = pair.Key.ToString();
                    toggle_obj.transform.SetParent(toggles_parrent);
                    // SetParent keeps world transform by default, which can alter local scale, so
                    // scale is reset to one afterwards.
                    toggle_obj.transform.localScale = Vector3.one;
                    Toggle toggle = toggle_obj.GetComponent<Toggle>();
                    if (toggle != null)
                    {
                        // The icon is applied only when the toggle's target graphic is an Image.
                        Image toggle_image = toggle.targetGraphic as Image;
                        if (toggle_image != null)
                        {
                            toggle_image.sprite = GetLangSprite(pair.Key);
                        }
                        LangToggle langToggle = toggle_obj.GetComponent<LangToggle>();
                        if (langToggle != null)
                        {
                            langToggle.lang = pair.Key;
                        }
                        if (group != null)
                        {
                            // Sharing the parent's ToggleGroup lets only one language toggle be on
                            // at a time.
                            toggle.group = group;
                        }
                    }
                }
            }
        }

        void Awake()
        {
            img = GetComponent<Image>();
            ParseIcons();
        }

        private void ParseIcons()
        {
            lang_icons = new Dictionary<Languages.Language, int>();
            for (int i = 0; i < lang_array.Length; i++)
            {
                if (lang_array[i] != null)
                {
                    // Enum.Parse throws for a name that is not a Language member, so every
                    // non-null sprite must be named exactly after one. Null slots are skipped.
                    Languages.Language lang = (Languages.Language)System.Enum.Parse(typeof(Languages.Language), lang_array[i].name);
                    // A duplicate language keeps its first sprite's index and only logs the later
                    // one.
                    if (!lang_icons.ContainsKey(lang))
                    {
                        lang_icons.Add(lang, i);
                    }
                    else
                    {
                        Debug.Log("Key duplicate " + lang.ToString() + " icon name : " + lang_array[i].name);
                    }
                }
            }
        }

        //Вид кнопки устанавливается по текущей локализации
        void OnEnable()
        {
            // The current language is applied immediately, because the event reports only later
            // changes.
            Languages.Language currentLanguage = Languages.GetLanguage();
            SetSprite(currentLanguage);
            // Подписываемся на события смены языка
            Languages.OnLangChange += SetSprite;
        }

        // Отменяем подписку при отключени
        void OnDisable()
        {
            Languages.OnLangChange -= SetSprite;
        }


        // Установка спрайта
        void SetSprite(Languages.Language lang)
        {
            // A language without an icon leaves the current sprite unchanged.
            if (lang_icons.ContainsKey(lang))
            {
                img.sprite = GetLangSprite(lang);
            }
        }

        // По переданному языку возвращает спрайт иконки языка
        Sprite GetLangSprite(Languages.Language lang)
        {
            // Returns null, after logging, when the language has no mapped icon.
            Sprite sprite = null;
            if (lang_icons.ContainsKey(lang))
            {
                sprite = lang_array[lang_icons[lang]];
            }
            if (sprite == null)
            {
                Debug.Log("No lang icon for " + lang);
            }
            return sprite;
        }
    }

    public class LangToggle : ToggleButton
    {
        public Languages.Language lang;

        /// <summary>
        /// initialized stays false until Start finishes, so a change raised by SetToggle during
        /// setup does not call SetLanguage.
        /// </summary>
        bool initialized;
        protected override void OnValueChanged(bool param)
        {
            // Only the toggle being switched on sets the language; the one the group switches off
            // is ignored.
            if (initialized && param)
            {
                SetLanguage();
            }
        }

        protected override void Awake()
        {
            // Hide toggle if the language is not available
            if (!Languages.languages.ContainsKey(lang))
            {
                // A hidden toggle skips base.Awake entirely.
                gameObject.SetActive(false);
            }
            else
            {
                base.Awake();
            }
        }

        // Задаем язык схемы  соответствующий данной кнопки
        void SetLanguage()
        {
            Languages.SetLanguage(lang);
        }


        // Ставим ползунок напротив активного языка
        void Start()
        {
            // Only the toggle matching the active language starts on.
            if (Languages.GetLanguage() == lang)
            {
                SetToggle(true);
            }
            initialized = true;
        }
    }
}
