using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FenveFen
{
    /// <summary>
    /// Switches scenes through an asynchronous load, showing loading_screen while it runs.
    /// One instance lives through scene loads.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        public static SceneLoader Instance;
        public static event Action<float> OnLoadProgressChange;

        public GameObject loading_screen;

        Scenes current_scene, target_scene;
        AsyncOperation loading;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            loading_screen.SetActive(false);
        }

        void Start()
        {
            // The scene loaded first; one that is not in Scenes counts as MainMenu.
            Enum.TryParse(SceneManager.GetActiveScene().name, out current_scene);
            target_scene = current_scene;
        }

        public Scenes GetTargetScene()
        {
            return target_scene;
        }

        public void SwitchToScene(Scenes scene)
        {
            // A second switch while loading (e.g. Skip during a hand-off) is ignored.
            if (loading != null)
                return;

            target_scene = scene;
            AnalyticsManager.LogEvent(AnalyticsEvents.LogScreen, scene.ToString());
            OffersManager.ShowOffers(current_scene, scene);
            loading_screen.SetActive(true);
            loading = SceneManager.LoadSceneAsync(scene.ToString());
        }

        void Update()
        {
            if (loading == null)
                return;

            OnLoadProgressChange?.Invoke(loading.progress);
            if (loading.isDone)
            {
                loading = null;
                current_scene = target_scene;
                loading_screen.SetActive(false);
            }
        }
    }
}
