// Stand-in for Unity's player loop: runs the MonoBehaviour messages (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy, OnTrigger*, OnRenderImage), coroutines, deferred Destroy and the
// Instantiate clone. The start and the tests call Frame to advance time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int assetMode;
        static int loading;
        static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Objects built between BeginLoad and EndLoad get their fields set before Awake, as a
        /// scene's do.
        /// </summary>
        public static void BeginLoad() { loading++; }

        public static void EndLoad()
        {
            if (--loading > 0)
                return;
            List<MonoBehaviour> list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in list)
                if (mb != null && mb.gameObject.activeInHierarchy)
                    Wake(mb);
        }

        /// <summary>
        /// Objects built inside build are prefab assets: outside the scene and never awoken.
        /// </summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            assetMode++;
            try { return build(); }
            finally { assetMode--; }
        }

        /// <summary>
        /// Every object at the top of the tree, those kept by DontDestroyOnLoad included.
        /// </summary>
        public static GameObject[] Roots()
        {
            return objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        /// <summary>
        /// Calls the message on the behaviour if its class or a base class declares it.
        /// </summary>
        public static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[(type, message)] = m;
            }
            if (m == null)
                return null;
            try
            {
                object ret = m.Invoke(mb, args);
                if (ret is IEnumerator routine)
                    mb.StartCoroutine(routine);
                return ret;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.isAsset)
                return;
            if (loading > 0)
                pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy)
                Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && mb.gameObject.activeInHierarchy && !mb.destroyed)
                SetEnabledState(mb, true);
        }

        internal static void SetEnabledState(MonoBehaviour mb, bool on)
        {
            if (mb.onEnableCalled == on)
                return;
            mb.onEnableCalled = on;
            Send(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb))
                    continue;
                if (nowActive)
                {
                    if (loading > 0)
                        pendingAwake.Add(mb);
                    else
                        Wake(mb);
                }
                else if (mb.awoken)
                    SetEnabledState(mb, false);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    ActivationChanged(child.gameObject, nowActive);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyComponent(c);
                go.transform.SetParent(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                // A Transform is destroyed and removed like any other component here, unlike
                // Unity, which refuses to destroy a Transform and logs an error.
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                SetEnabledState(mb, false);
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>
        /// One frame: triggers, Start, Update, coroutines, LateUpdate, rendering, then the Destroy
        /// calls of the frame take effect.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.Advance(deltaTime);
            Physics.StepTriggers();
            MonoBehaviour[] live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in live)
                if (mb.started && Runs(mb))
                    Send(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                co.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Runs(mb))
                    Send(mb, "LateUpdate");
            Camera.RenderAll();
            foreach (Object obj in destroyQueue.ToArray())
                DestroyNow(obj);
            destroyQueue.Clear();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
        }

        /// <summary>
        /// Destroys every object that was not kept by DontDestroyOnLoad, as a scene load does.
        /// </summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
        }

        /// <summary>
        /// Forgets every object, coroutine and registration, so a test starts from nothing.
        /// </summary>
        public static void Reset()
        {
            // What an OnDestroy makes goes too.
            for (GameObject[] roots = Roots(); roots.Length > 0; roots = Roots())
                foreach (GameObject go in roots)
                    DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            pendingAwake.Clear();
            loading = 0;
            assetMode = 0;
            Time.Reset();
            Input.axes.Clear();
            SceneManagement.SceneManager.Reset();
            Physics.touching.Clear();
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            assetMode++;
            GameObject copy;
            try { copy = CloneTree(source, map); }
            finally { assetMode--; }
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            foreach (GameObject go in map.Values.OfType<GameObject>())
            {
                go.isAsset = false;
                objects.Add(go);
            }
            if (parent != null)
                copy.transform.SetParent(parent, false);
            loading++;
            foreach (Component c in map.Values.OfType<MonoBehaviour>())
                ComponentAdded(c);
            EndLoad();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachComponent(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform)
                return;
            bool engine = from.GetType().Assembly == typeof(EngineLoop).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// References into the cloned tree point at the clone; lists and events are copied.
        /// </summary>
        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object n) ? n : o;
            if (value is Events.UnityEventBase ev)
                return ev.CloneRemapped(target => Remap(target, map));
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // A field holding any other class, such as a Dictionary or a serializable class,
            // shares the same instance with the clone, unlike Unity's Instantiate, which copies
            // serializable classes by value and leaves fields it cannot serialize as the new
            // component built them.
            return value;
        }
    }
}
