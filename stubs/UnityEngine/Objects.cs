// Stand-in for Unity's core objects (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour).
// Not Unity: a plain stand-in that runs the scripts' life cycle as Unity does; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        /// <summary>
        /// Unity's Equals(null) on a destroyed object returns true, as == does; here it compares
        /// references only, so it gives false.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) { return Host.Instantiate(original, null, Quaternion.identity); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, position, rotation);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool live;  // activeInHierarchy as the scripts were last told
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
            Host.objects.Add(this);
            Refresh();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is MonoBehaviour) Deserialize(component);
            components.Add(component);
            if (live) component.Activate();
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
            {
                if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Unity's GetComponentInParent skips inactive GameObjects by default, while this loop
            // checks every ancestor whatever its active state.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // As Unity's serializer leaves a script: its public strings, arrays, lists and [Serializable] objects are never null.
        static void Deserialize(object script)
        {
            // Unity also fills private fields marked [SerializeField] and leaves dictionaries
            // null; here only public fields are visited, and any [Serializable] type with a
            // parameterless constructor, dictionaries included, gets a new instance.
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var type = f.FieldType;
                if (f.GetValue(script) != null || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)) continue;
                if (type == typeof(string)) f.SetValue(script, "");
                else if (type.IsArray) f.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) f.SetValue(script, Activator.CreateInstance(type));
            }
        }

        // Calls the method of that name on every script of this object.
        public void SendMessage(string methodName) { Host.Send(this, methodName, null); }

        // Wakes or puts to sleep the scripts of this object and its children as their activeInHierarchy changed.
        internal void Refresh()
        {
            bool now = activeInHierarchy && !Host.loading;
            if (now != live)
            {
                live = now;
                foreach (var c in components.ToArray())
                {
                    if (live != now) break;
                    if (now) c.Activate(); else c.Deactivate(true);
                }
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Refresh();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual void Activate() { }

        internal virtual void Deactivate(bool objectGone) { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!gameObject.live) return;
                if (value) Activate(); else Deactivate(false);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        internal override void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake", null);
                if (!gameObject.live) return;
            }
            if (enabled && !onEnabled)
            {
                onEnabled = true;
                Host.Send(this, "OnEnable", null);
            }
        }

        internal override void Deactivate(bool objectGone)
        {
            if (objectGone) Host.coroutines.RemoveAll(c => c.owner == this);
            if (!onEnabled) return;
            onEnabled = false;
            Host.Send(this, "OnDisable", null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) { Host.coroutines.Remove(routine); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, next = Host.time + time, rate = repeatRate });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;

        internal void Step()
        {
            frame = Host.frame;
            if (!routine.MoveNext())
            {
                Host.coroutines.Remove(this);
                return;
            }
            // Unity also waits on a yielded Coroutine or on WaitForEndOfFrame; here anything but
            // WaitForSeconds is given a zero wait.
            var wait = routine.Current as WaitForSeconds;
            resumeAt = Host.time + (wait != null ? wait.seconds : 0);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
