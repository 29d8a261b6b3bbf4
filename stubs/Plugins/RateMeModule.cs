// Stand-in for the store's rating dialogue plug-in (RateMePlugin.RateMeModule): own code written from OffersManager's calls.
using UnityEngine;

namespace RateMePlugin
{
    public class RateMeModule
    {
        private static RateMeModule instance;

        public static RateMeModule Instance
        {
            get { return instance ?? (instance = new RateMeModule()); }
        }

        // Shows the dialogue; true when it showed (always, here).
        public bool ShowDialogue(bool force)
        {
            Host.Emit("rate", "dialogue shown");
            return true;
        }
    }
}
