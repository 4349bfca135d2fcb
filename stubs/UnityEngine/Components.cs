// Stand-in for the Unity engine: animation events, sound, particles, art and the inspector attributes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Each state's clip is only its events: (time, method) pairs sent to this object as the clip's scaled time passes them.
    public class Animator : Behaviour
    {
        Dictionary<string, (float time, string method)[]> clips = new Dictionary<string, (float, string)[]>();
        List<(float time, string method)> pending = new List<(float, string)>();
        float clipTime;

        public void AddClip(string state, params (float time, string method)[] events) => clips[state] = events;

        /// <summary>
        /// A state name with no clip leaves the earlier events pending in this stub, whereas Unity
        /// logs a warning that the state could not be found.
        /// </summary>
        public void Play(string stateName)
        {
            if (clips.TryGetValue(stateName, out var events))
            {
                pending = events.OrderBy(e => e.time).ToList();
                clipTime = 0;
            }
        }

        internal override void Tick()
        {
            clipTime += Time.deltaTime;
            while (pending.Count > 0 && pending[0].time <= clipTime)
            {
                string method = pending[0].method;
                pending.RemoveAt(0);
                gameObject.SendMessage(method);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    // Stand-in for the speaker: a source that is not muted writes what it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float vol = 1f;

        public float volume
        {
            get => vol;
            set => vol = Mathf.Clamp01(value);
        }

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip c)
        {
            if (!mute && c != null) Debug.Log("sound: " + c.name);
        }
    }

    public class ParticleSystem : Behaviour
    {
        public float time;

        internal override void Tick() => time += Time.deltaTime;

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = (restart ? 0 : time) + t;
            // The walk goes down only through children that carry a ParticleSystem, so a system
            // under a plain child object is skipped here, while Unity's withChildren reaches every
            // descendant system.
            foreach (Transform child in transform.children.Where(c => withChildren))
            {
                child.GetComponent<ParticleSystem>()?.Simulate(t, true, restart);
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : System.Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : System.Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ForEach(c => c());
    }
}
