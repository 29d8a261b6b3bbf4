// Stand-in for Spine's AnimationState, TrackEntry and Event (namespace Spine): own code written from the
// game's calls. No skeleton data: an animation lasts SkeletonAnimation.Lengths[name] seconds (default 1) and
// has no events of its own; each animation that starts prints `anim OBJECT TRACK NAME`.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace Spine
{
    public delegate void TrackEntryDelegate(AnimationState state, int trackIndex);
    public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

    public class EventData
    {
        public string name;
    }

    public class Event
    {
        public EventData Data;
    }

    public class TrackEntry
    {
        public string Name;
        public bool Loop;
        public float Delay;     // seconds after the previous entry started (queued entries)
        public float Duration;
        public float Time;
        internal TrackEntry next;

        public event TrackEntryDelegate End;

        internal void OnEnd(AnimationState state, int track)
        {
            End?.Invoke(state, track);
        }
    }

    public class AnimationState
    {
        readonly SkeletonAnimation owner;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event EventDelegate Event;

        public AnimationState(SkeletonAnimation owner)
        {
            this.owner = owner;
        }

        public TrackEntry GetCurrent(int track)
        {
            return track < tracks.Count ? tracks[track] : null;
        }

        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            TrackEntry old = GetCurrent(track);
            TrackEntry entry = NewEntry(name, loop);
            Start(track, entry);
            old?.OnEnd(this, track);
            return entry;
        }

        public TrackEntry AddAnimation(int track, string name, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(track);
            TrackEntry entry = NewEntry(name, loop);
            if (last == null)
            {
                Start(track, entry);
                return entry;
            }
            while (last.next != null)
                last = last.next;
            // Spine counts a delay of zero or less from when the last entry completes (for a loop,
            // the end of its current cycle), less the mix time; here it is always one Duration of
            // the last entry plus delay, with no mixing.
            entry.Delay = delay <= 0 ? last.Duration + delay : delay;
            last.next = entry;
            return entry;
        }

        // Advances every track; End handlers may set or add animations on any track meanwhile.
        public void Update(float delta)
        {
            int count = tracks.Count;
            for (int i = 0; i < count && i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                entry.Time += delta;
                TrackEntry next = entry.next;
                if (next != null && entry.Time >= next.Delay)
                {
                    next.Time = entry.Time - next.Delay;
                    Start(i, next);
                    entry.OnEnd(this, i);
                }
                else if (next == null && !entry.Loop && entry.Time >= entry.Duration)
                {
                    // Spine keeps a finished non-looping entry current, holding its last pose and
                    // raising Complete; here the track empties and End is raised at once, so
                    // GetCurrent then gives null.
                    tracks[i] = null;
                    entry.OnEnd(this, i);
                }
            }
        }

        TrackEntry NewEntry(string name, bool loop)
        {
            float length;
            if (!SkeletonAnimation.Lengths.TryGetValue(name, out length))
                length = 1f;
            return new TrackEntry { Name = name, Loop = loop, Duration = length };
        }

        void Start(int track, TrackEntry entry)
        {
            while (tracks.Count <= track)
                tracks.Add(null);
            tracks[track] = entry;
            Host.Emit("anim", $"{owner.gameObject.name} {track} {entry.Name}");
        }
    }
}
