// Stand-in for the Spine runtime's animation playback (namespace Spine; no skeleton is posed here): each track entry lasts its animation's length as the host set it and raises its events and Complete on time.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class EventData
    {
        public string Name { get; private set; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        // Public here: the game reads it.
        public readonly EventData data;

        public Event(EventData data)
        {
            this.data = data;
        }
    }

    public class Animation
    {
        private (float time, string eventName)[] events;

        public string Name { get; private set; }
        public float Duration { get; private set; }

        public Animation(string name, float duration, (float time, string eventName)[] events)
        {
            Name = name;
            Duration = duration;
            this.events = events;
        }

        // Raises through the entry each event whose time is in [from, to), or [from, to] when the cycle completes.
        internal void RaiseEvents(TrackEntry entry, float from, float to, bool completing)
        {
            foreach ((float time, string eventName) animationEvent in events)
            {
                if (entry.IsReplaced)
                {
                    return;
                }
                if (animationEvent.time >= from && (animationEvent.time < to || completing && animationEvent.time <= to))
                {
                    entry.RaiseEvent(new Event(new EventData(animationEvent.eventName)));
                }
            }
        }
    }

    public class TrackEntry
    {
        private float trackTime;
        private int completedCycles;
        private bool ended;

        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; } = 1f;
        /// <summary>
        /// Only stored here, nothing is mixed; Spine advances it while the entry mixes in.
        /// </summary>
        public float MixTime { get; set; }

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        internal bool IsReplaced { get; set; }

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        internal void RaiseEvent(Spine.Event e)
        {
            if (Event != null)
            {
                Event(this, e);
            }
        }

        internal void Advance(float delta)
        {
            if (ended || IsReplaced)
            {
                return;
            }
            float duration = Animation.Duration;
            float from = trackTime;
            trackTime += delta * TimeScale;
            while (!IsReplaced)
            {
                float cycleStart = completedCycles * duration;
                float cycleEnd = cycleStart + duration;
                bool completing = trackTime >= cycleEnd;
                Animation.RaiseEvents(this, from - cycleStart, Math.Min(trackTime, cycleEnd) - cycleStart, completing);
                if (!completing || IsReplaced)
                {
                    return;
                }
                completedCycles++;
                from = cycleEnd;
                if (!Loop)
                {
                    ended = true;
                }
                if (Complete != null)
                {
                    Complete(this);
                }
                if (ended || duration <= 0f)
                {
                    return;
                }
            }
        }
    }

    public class AnimationState
    {
        private List<TrackEntry> tracks = new List<TrackEntry>();
        private Func<string, Animation> findAnimation;

        public float TimeScale { get; set; } = 1f;

        internal AnimationState(Func<string, Animation> findAnimation)
        {
            this.findAnimation = findAnimation;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            if (tracks[trackIndex] != null)
            {
                // A replaced entry goes silent at once here; Spine raises Interrupt and End for it
                // and can still apply it while mixing out.
                tracks[trackIndex].IsReplaced = true;
            }
            TrackEntry entry = new TrackEntry(findAnimation(animationName), loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null)
                {
                    tracks[i].Advance(delta * TimeScale);
                }
            }
        }
    }
}
