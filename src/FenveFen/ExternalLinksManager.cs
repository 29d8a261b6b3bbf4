using System.Collections.Generic;
using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// Keeps the external links on screen and hides the non-static ones when the app goes to the
    /// background. Made on first use and kept through scene loads.
    /// </summary>
    public class ExternalLinksManager : MonoBehaviour
    {
        static ExternalLinksManager instance;

        public static ExternalLinksManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("ExternalLinksManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<ExternalLinksManager>();
                }
                return instance;
            }
        }

        readonly List<IExternalLink> links = new List<IExternalLink>();

        public void AddLink(IExternalLink link)
        {
            if (!links.Contains(link))
                links.Add(link);
        }

        public void DeleteLink(IExternalLink link)
        {
            links.Remove(link);
        }

        void OnApplicationPause(bool pause)
        {
            if (!pause)
                return;
            // A copy, since hiding a link deletes it from the list.
            foreach (IExternalLink link in links.ToArray())
            {
                if (!link.IsStatic)
                    link.Show(false);
            }
        }
    }
}
