// Stand-in for spine-unity's SkeletonAnimation and its slot SetColor extension (namespace Spine.Unity): own
// code written from the game's calls. The host may give animation lengths by animation name.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // Seconds per animation name; an animation not listed lasts one second.
        public static readonly Dictionary<string, float> Lengths = new Dictionary<string, float>();

        public string initialSkinName = "default";
        public AnimationState state;
        public Skeleton skeleton = new Skeleton();

        public SkeletonAnimation()
        {
            state = new AnimationState(this);
        }

        // Rebuilds the skeleton with initialSkinName when asked to overwrite (or when it has no skin yet).
        public void Initialize(bool overwrite)
        {
            if (overwrite)
                skeleton = new Skeleton();
            if (skeleton.Skin == null)
                skeleton.SetSkin(initialSkinName);
        }

        void Awake()
        {
            Initialize(false);
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }

    public static class SkeletonExtensions
    {
        public static void SetColor(this Slot slot, Color32 color)
        {
            slot.Color = color;
        }
    }
}

namespace Spine.Unity.Modules
{
    // Only here so that `using Spine.Unity.Modules;` compiles; the game uses none of its types.
    public static class ModulesNamespace
    {
    }
}
