// Stand-in for UnityEngine's animation types (Animator, Animation, AnimationClip, AnimationEvent, AnimationCurve,
// RuntimeAnimatorController). Clips are placeholders of zero length: playing a state records it and, on the next
// frame, fires the events of the clip with that name through SendMessage, as the end of the clip would. Not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public int intParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> added = new List<AnimationEvent>();

        public float length => 0f;

        public AnimationEvent[] events
        {
            get => added.ToArray();
            set
            {
                added.Clear();
                added.AddRange(value);
            }
        }

        public void AddEvent(AnimationEvent evt) => added.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        private readonly AnimationClip[] clips;

        public RuntimeAnimatorController()
            : this(new AnimationClip[0])
        {
        }

        // Host API: a controller whose states are these clips (state name = clip name).
        public RuntimeAnimatorController(params AnimationClip[] clips)
        {
            this.clips = clips;
        }

        public AnimationClip[] animationClips => (AnimationClip[])clips.Clone();
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        // Recorded state: the last state asked for and how many times Play was called.
        public string currentStateName { get; private set; }
        public int playCount { get; private set; }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentStateName = stateName;
            playCount++;
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == stateName);
            ClipEvents.Schedule(this, clip);
        }

        // Nothing is animated here, so there are no animated values to put back.
        public void WriteDefaultValues()
        {
        }
    }

    public sealed class Animation : Behaviour
    {
        private readonly List<KeyValuePair<string, AnimationClip>> clips = new List<KeyValuePair<string, AnimationClip>>();

        public AnimationClip clip { get; set; }

        // Recorded state: the last clip asked for and how many times Play was called.
        public string lastPlayed { get; private set; }
        public int playCount { get; private set; }

        // True from Play until the zero-length clip has been evaluated on the next frame.
        public bool isPlaying => ClipEvents.IsPending(this);

        // Host API: give the component a named clip, as the inspector would.

        public bool Play() => Play(clip != null ? clip.name : null);

        public bool Play(string animation)
        {
            lastPlayed = animation;
            playCount++;
            AnimationClip target = clips.LastOrDefault(c => c.Key == animation).Value
                ?? (clip != null && clip.name == animation ? clip : null);
            ClipEvents.Schedule(this, target);
            return true;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        // Linear between keys, held flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    // Plays of zero-length clips waiting for the next frame's animation pass (after Update, before LateUpdate).
    internal static class ClipEvents
    {
        private sealed class Entry
        {
            public Behaviour owner;
            public AnimationClip clip;
            public bool due;
        }

        private static readonly List<Entry> pending = new List<Entry>();

        static ClipEvents()
        {
            Engine.FrameStarting += () => pending.ForEach(e => e.due = true);
            Engine.Tweens += Fire;
            Engine.Resetting += pending.Clear;
        }

        // A new play replaces one that has not been evaluated yet, as in Unity.
        public static void Schedule(Behaviour owner, AnimationClip clip)
        {
            pending.RemoveAll(e => ReferenceEquals(e.owner, owner));
            pending.Add(new Entry { owner = owner, clip = clip });
        }

        public static bool IsPending(Behaviour owner) => pending.Any(e => ReferenceEquals(e.owner, owner));

        private static void Fire()
        {
            pending.RemoveAll(e => e.owner == null);
            foreach (Entry e in pending.ToArray())
            {
                // A disabled animator is not evaluated; its play waits until it is enabled again.
                if (!e.due || !e.owner.isActiveAndEnabled || !pending.Contains(e))
                {
                    continue;
                }
                pending.Remove(e);
                foreach (AnimationEvent ev in e.clip != null ? e.clip.events.OrderBy(x => x.time) : Enumerable.Empty<AnimationEvent>())
                {
                    if (e.owner == null)
                    {
                        break;
                    }
                    object parameter = !string.IsNullOrEmpty(ev.stringParameter) ? ev.stringParameter : ev.intParameter != 0 ? ev.intParameter : null;
                    e.owner.gameObject.SendMessage(ev.functionName, parameter);
                }
            }
        }
    }
}
