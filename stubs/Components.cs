// Stand-in for the Unity engine, not the engine itself: camera, animator, sound, sprite and the UI
// components that the scripts use, holding values that the host can read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        // The active, enabled camera tagged MainCamera.
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    // A timed event of an animation clip: at time seconds after the clip starts it calls the method
    // by name on the scripts of the animator's object, with intParameter where the method takes an int.
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class Animator : Behaviour
    {
        // The clips that a trigger starts, as the scene's animator controller names them.
        public Dictionary<string, AnimationEvent[]> clips = new Dictionary<string, AnimationEvent[]>();
        internal readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public IReadOnlyDictionary<string, object> values => parameters;
        public string lastTrigger { get; private set; }

        public void SetFloat(string name, float value) => parameters[name] = value;
        // Moves the value toward the target, reaching it in about dampTime seconds.
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            SetFloat(name, dampTime <= deltaTime ? value : current + (value - current) * deltaTime / dampTime);
        }
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;

        // Starts the clip that the trigger names; a clip still running on this animator stops.
        public void SetTrigger(string name)
        {
            lastTrigger = name;
            Engine.Cancel(this);
            if (!clips.TryGetValue(name, out var events)) return;
            foreach (var e in events)
                Engine.Schedule(e.time, this, () =>
                {
                    if (!isActiveAndEnabled) return;
                    foreach (var script in GetComponents<MonoBehaviour>()) Engine.Call(script, e.functionName, e.intParameter);
                });
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public float length = 1;
        public bool isPlaying { get; private set; }
        private int plays;

        // A sound that does not loop stops after its length.
        public void Play()
        {
            isPlaying = true;
            int play = ++plays;
            if (!loop) Engine.Schedule(length, null, () => { if (plays == play) isPlaying = false; });
        }
        public void Stop() { isPlaying = false; plays++; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    // Only here so that the namespace exists for the scripts' using directive.
    public class UnityEvent { }
}
