// The host's side of the Unity stand-in. NOT Unity's API: what the engine does around the scripts
// (loading a scene, running frames, the physics engine's contact messages, input, the platform),
// for the example's start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double next;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Collider[]> contacts = new List<Collider[]>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static int frame;
        internal static double time;

        // A new test: an empty scene, no saved PlayerPrefs, and the services' stand-ins as new.
        public static void Reset()
        {
            LoadScene(() => { });
            PlayerPrefs.DeleteAll();
            WelbeVel.iCloud.iCloudGameSaving.Clear();
            SocialService.Reset();
            Purchasing.UnityPurchasing.paysForTests = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        // Unloads the scene, builds the next one as the engine loads it from its file, then wakes it (Awake, OnEnable).
        public static void LoadScene(Action build)
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null) go.Refresh();
            }
        }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

        // One frame: contacts, Start, Update, invokes and coroutines, LateUpdate, then what was destroyed goes.
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.BeginFrame();
            foreach (var pair in contacts.ToArray())
            {
                Contact(pair[0], "OnTriggerStay", pair[1]);
                Contact(pair[1], "OnTriggerStay", pair[0]);
            }
            // Scripts woken during a Start start in the same frame.
            for (bool started = true; started;)
            {
                started = false;
                foreach (var script in Scripts())
                {
                    if (!script.started && script.isActiveAndEnabled)
                    {
                        script.started = started = true;
                        Send(script, "Start", null);
                    }
                }
            }
            foreach (var script in Scripts())
            {
                if (script.started && script.isActiveAndEnabled) Send(script, "Update", null);
            }
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.owner.destroyed) invokes.Remove(invoke);
                else if (invoke.owner.gameObject.live && time >= invoke.next - 1e-6)
                {
                    invoke.next += invoke.rate;
                    Send(invoke.owner, invoke.method, null);
                }
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.frame != frame && time >= coroutine.resumeAt - 1e-6 && coroutines.Contains(coroutine)) coroutine.Step();
            }
            foreach (var script in Scripts())
            {
                if (script.started && script.isActiveAndEnabled) Send(script, "LateUpdate", null);
            }
            foreach (var o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        public static void Wait(float seconds, float step = 0.05f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += step) Frame(step);
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // The object of that name, active ones first.
        public static GameObject Find(string name)
        {
            return objects.Where(o => o.name == name).OrderBy(o => o.live ? 0 : 1).FirstOrDefault();
        }

        public static IEnumerable<T> FindAll<T>()
        {
            return objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>());
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        // Pointer events, as the event system sends them to the scripts of an active object.
        public static void Click(GameObject go) { Pointer<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData())); }

        public static void PointerDown(GameObject go) { Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData())); }

        public static void PointerUp(GameObject go) { Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData())); }

        public static void Drag(GameObject go, float dx) { Pointer<IDragHandler>(go, h => h.OnDrag(new PointerEventData { delta = new Vector2(dx, 0) })); }

        static void Pointer<T>(GameObject go, Action<T> send)
        {
            if (!go.live) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is T handler && (!(c is Behaviour b) || b.enabled)) send(handler);
            }
        }

        // What the physics engine would report: two colliders start touching (trigger enter, then stay every frame)...
        public static void Touch(Collider a, Collider b)
        {
            contacts.Add(new[] { a, b });
            Contact(a, "OnTriggerEnter", b);
            Contact(b, "OnTriggerEnter", a);
        }

        // ...part (trigger exit)...
        public static void Part(Collider a, Collider b)
        {
            var pair = contacts.FirstOrDefault(p => p[0] == a && p[1] == b || p[0] == b && p[1] == a);
            if (pair == null) return;
            contacts.Remove(pair);
            Contact(a, "OnTriggerExit", b);
            Contact(b, "OnTriggerExit", a);
        }

        // ...or collide.
        public static void Hit(Collider a, Collider b)
        {
            Contact(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
            Contact(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }

        public static IEnumerable<Collider[]> Contacts() { return contacts; }

        // Sent to the collider's object, and to its rigidbody's object when that is another.
        static void Contact(Collider to, string message, object other)
        {
            if (!to || !to.gameObject.live) return;
            Send(to.gameObject, message, other);
            var body = to.GetComponentInParent<Rigidbody>();
            if (body != null && body.gameObject != to.gameObject) Send(body.gameObject, message, other);
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (var script in go.components.OfType<MonoBehaviour>().ToArray()) Send(script, message, arg);
        }

        // Calls a message method by name, at any access level, inherited ones included.
        internal static void Send(MonoBehaviour script, string message, object arg)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(flags).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Subtree(c.gameObject)));
        }

        // The game destroys whole objects only.
        static void DestroyNow(Object o)
        {
            // Destroying a component rather than a GameObject throws an invalid cast here, while
            // Unity's Destroy removes just that component.
            var go = (GameObject)o;
            if (go.destroyed) return;
            var all = Subtree(go).ToList();
            go.destroyed = true;
            go.Refresh();
            go.transform.parent?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (var each in all)
            {
                each.destroyed = true;
                each.components.ForEach(c => c.destroyed = true);
                objects.Remove(each);
            }
        }

        // Copies an object with its children and components; references inside the original point at the copy's counterparts.
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion rotation)
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            bool wasLoading = loading;
            loading = true;
            var copy = CopyObject(source, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = position == null ? source.transform.rotation : rotation;
            loading = wasLoading;
            copy.Refresh();
            return (T)map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyObject(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (var t = source.GetType(); t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every non-delegate instance field is copied, private ones too unless they
                    // are marked NonSerialized. Unity's Instantiate copies only serialized fields,
                    // so there private fields without SerializeField keep their initial values.
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            var type = value.GetType();
            if (value is Object || value is string || type.IsValueType || value is Delegate) return value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsSerializable)
            {
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
