// Stand-in for the Unity engine, not the engine itself: objects, components and scripts, with only
// the members that the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// This stub can clone only a GameObject: a component passed as original fails the cast,
        /// while Unity clones the component's object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null) return;
            Engine.Schedule(t, null, () => Engine.DestroyNow(obj));
        }
    }

    public sealed class GameObject : Object
    {
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // The transform is not added to components, so GetComponent<Transform>() gives null in
            // this stub, unlike Unity, which returns it.
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        // Calls OnEnable or OnDisable at once on the scripts of this object and its children whose
        // active state in the hierarchy changes.
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var tree = Engine.Tree(this).Select(o => (o, was: o.activeInHierarchy)).ToList();
            activeSelf = value;
            foreach (var (o, was) in tree)
                if (o.activeInHierarchy != was)
                    foreach (var b in o.components.OfType<Behaviour>().ToList())
                        if (b.enabled) Engine.Call(b, was ? "OnDisable" : "OnEnable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) Engine.Call(b, "OnEnable");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Calls the method by name later, private ones included.
        public void Invoke(string methodName, float time) => Engine.Schedule(time, this, () => Engine.Call(this, methodName));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
