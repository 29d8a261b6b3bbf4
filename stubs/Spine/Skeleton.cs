// Stand-in for Spine's Skeleton and Slot (namespace Spine): own code written from the game's calls. They keep
// the skin, attachments and slot colours they are given, so a test can read them back.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string Skin;
        public readonly Dictionary<string, string> Attachments = new Dictionary<string, string>();
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public void SetSkin(string skinName)
        {
            Skin = skinName;
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
            Attachments[slotName] = attachmentName;
        }

        public Slot FindSlot(string slotName)
        {
            Slot slot;
            if (!slots.TryGetValue(slotName, out slot))
                slots[slotName] = slot = new Slot { Name = slotName };
            return slot;
        }
    }

    public class Slot
    {
        public string Name;
        public Color32 Color = new Color32(255, 255, 255, 255);
    }
}
