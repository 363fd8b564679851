// Stand-in for the engine's (Unity's) player loop: the object registry, magic-method calls, Instantiate's copy,
// Destroy at the end of the frame, coroutines, trigger contacts and the frame order of STANDIN.md.
// Host.cs is the public face that tests and the example use; src/ never calls either.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Contact> contacts = new List<Contact>();
        internal static readonly List<string> errors = new List<string>();
        static long counter;

        internal sealed class Contact
        {
            internal Collider a, b;
            internal int state; // 0 entering, 1 staying, 2 leaving
        }

        internal static long NextOrder() => ++counter;

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g, false);
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            contacts.Clear();
            errors.Clear();
        }

        internal static void Register(Component c)
        {
            c.order = NextOrder();
            components.Add(c);
        }

        // ---- magic methods ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls a method by name whatever its access; an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string name, object[] args = null)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] actual = ps.Length == 0 ? null : args ?? new object[ps.Length];
            if (actual != null && actual.Length != ps.Length) return null;
            try
            {
                object result = m.Invoke(b, actual);
                if (result is IEnumerator e && m.ReturnType == typeof(IEnumerator) && (name == "Start" || name.StartsWith("OnTrigger")))
                    StartCoroutine(b, e);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Exception inner = ex.InnerException ?? ex;
                string line = b.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message;
                errors.Add(line + "\n" + inner.StackTrace);
                Debug.Log(line);
                return null;
            }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken) return;
            m.awoken = true;
            Call(m, "Awake");
            if (m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject d in Tree(child.gameObject)) yield return d;
        }

        internal static void Activate(GameObject g)
        {
            foreach (GameObject d in Tree(g).ToList())
            {
                if (!d.activeInHierarchy) continue;
                foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!m.awoken) Awaken(m);
                    else if (m.enabled) Call(m, "OnEnable");
                }
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (GameObject d in Tree(g).ToList())
            {
                foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>().ToList())
                    if (m.awoken && m.enabled) Call(m, "OnDisable");
                coroutines.RemoveAll(c => c.owner.gameObject == d);
            }
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original is GameObject g) return (T)(Object)CloneTree(g, position, rotation, true);
            if (original is Component c)
            {
                GameObject copy = CloneTree(c.gameObject, position, rotation, true);
                return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
            }
            if (original is Material material) return (T)(Object)new Material(material) { name = original.name + "(Clone)" };
            if (original is ScriptableObject || original is Mesh)
            {
                var o = (T)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, o, new Dictionary<Object, Object>());
                o.name = original.name + "(Clone)";
                return o;
            }
            // Any other kind of Object comes back as the original itself in this stub, whereas
            // Unity's Instantiate returns a new copy.
            return original;
        }

        static GameObject CloneTree(GameObject source, Vector3? position, Quaternion? rotation, bool root)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = Shell(source, map, pairs);
            if (root) copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            else copy.transform.position = source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        // The copy with its children and components, before fields are copied and before Awake.
        static GameObject Shell(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localPosition = source.transform.localPosition;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectValue = copy;
                copy.components.Add(n);
                Register(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Shell(child.gameObject, map, pairs);
                childCopy.transform.SetParentSilently(copy.transform);
            }
            return copy;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
            if (from is Behaviour fb) ((Behaviour)to).SetEnabledSilently(fb.enabled);
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(arr.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) l.Add(Copy(item, map));
                    return l;
            }
            // Other reference values, such as an instance of a plain serializable class, end up
            // shared by the original and the copy in this stub, whereas Unity serializes such a
            // class by value, so the copy gets its own instance.
            return value;
        }

        // ---- Destroy ----

        internal static void DestroyNow(Object o, bool callbacks = true)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject, callbacks);
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToList())
                {
                    if (callbacks && c is MonoBehaviour m && m.awoken)
                    {
                        if (active && m.enabled) Call(m, "OnDisable");
                        Call(m, "OnDestroy");
                    }
                    c.destroyed = true;
                    components.Remove(c);
                }
                g.transform.SetParentSilently(null);
                g.destroyed = true;
                objects.Remove(g);
                coroutines.RemoveAll(c => c.owner.gameObject == g);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (callbacks && c is MonoBehaviour m && m.awoken)
                {
                    if (c.gameObject.activeInHierarchy && m.enabled) Call(m, "OnDisable");
                    Call(m, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
            }
            else if (!(o is Transform)) o.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            // On an inactive object this stub hands back a finished coroutine without logging
            // anything, whereas Unity logs an error that the coroutine could not be started.
            if (routine == null || !owner.gameObject.activeInHierarchy) { co.done = true; return co; }
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    errors.Add(co.owner.GetType().Name + " coroutine: " + ex);
                    Debug.Log(co.owner.GetType().Name + " coroutine: " + ex.Message);
                    co.stack.Clear();
                    break;
                }
                if (!more) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.waitUntil = Time.timeValue + w.seconds; return;
                    case Coroutine other: if (!other.done) { co.waitFor = other; return; } continue;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    // Null and any other value not matched above resume at the next coroutine
                    // pass. For a coroutine started in Start or Update, that pass comes later in
                    // this same frame, whereas Unity resumes after yield return null only in the
                    // following frame and gives values such as WaitForEndOfFrame their own timing.
                    default: co.waitUntil = 0; return;
                }
            }
            co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
                else if (co.waitUntil > Time.timeValue + 1e-9) continue;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        // ---- the frame ----

        static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

        static int ExecutionOrder(Type t)
        {
            if (!executionOrder.TryGetValue(t, out int o))
                executionOrder[t] = o = t.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
            return o;
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return components.OfType<MonoBehaviour>()
                .OrderBy(m => ExecutionOrder(m.GetType()))
                .ThenBy(m => m.order)
                .ToList();
        }

        static bool Runs(MonoBehaviour m) => !m.destroyed && m.awoken && m.enabled && m.gameObject.activeInHierarchy;

        internal static void Frame(float dt)
        {
            Input.BeginFrame();
            double target = Time.timeValue + dt * Time.timeScale;
            if (Time.timeScale > 0)
            {
                while (Time.fixedTimeValue + Time.fixedDeltaTime <= target + 1e-7)
                {
                    Time.fixedTimeValue += Time.fixedDeltaTime;
                    Time.deltaTimeValue = Time.fixedDeltaTime;
                    StartPending();
                    // Trigger messages go out here before this step's FixedUpdate, whereas Unity
                    // calls FixedUpdate first and sends trigger messages after its physics update.
                    Contacts();
                    foreach (MonoBehaviour m in Scripts()) if (Runs(m) && m.started) Call(m, "FixedUpdate");
                }
            }
            Time.timeValue = target;
            Time.deltaTimeValue = dt * Time.timeScale;

            StartPending();
            foreach (MonoBehaviour m in Scripts()) if (Runs(m) && m.started) Call(m, "Update");
            foreach (NavMeshAgent agent in components.OfType<NavMeshAgent>().ToList()) agent.Move(Time.deltaTime);
            RunCoroutines();
            foreach (MonoBehaviour m in Scripts()) if (Runs(m) && m.started) Call(m, "LateUpdate");

            while (pendingDestroy.Count > 0)
            {
                List<Object> now = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
            SceneManager.FinishLoad();
            Input.EndFrame();
        }

        // Start runs before a script's first physics step or Update, whichever comes first.
        static void StartPending()
        {
            List<MonoBehaviour> toStart;
            while ((toStart = Scripts().Where(m => Runs(m) && !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour m in toStart)
                {
                    if (m.started || !Runs(m)) continue;
                    m.started = true;
                    Call(m, "Start");
                }
        }

        // Trigger contacts, delivered to the scripts of both objects as physics does.
        static void Contacts()
        {
            foreach (Contact c in contacts.ToList())
            {
                if (!Touching(c.a) || !Touching(c.b)) { contacts.Remove(c); continue; }
                string message = c.state == 0 ? "OnTriggerEnter" : c.state == 1 ? "OnTriggerStay" : "OnTriggerExit";
                Deliver(c.a, c.b, message);
                Deliver(c.b, c.a, message);
                if (c.state == 2) contacts.Remove(c); else c.state = 1;
            }
        }

        static bool Touching(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Deliver(Collider to, Collider other, string message)
        {
            if (!Touching(to) || !Touching(other)) return;
            foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (m.awoken && !m.destroyed) Call(m, message, new object[] { other });
        }
    }
}
