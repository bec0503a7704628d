// Stand-in for the Unity engine's player loop (UnityEngine): the host calls Engine.Frame() for each
// frame of 0.02 s; it loads a pending scene, runs Start, FixedUpdate, physics, Update, coroutines
// and tweens, then the destroys that are due.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        // Host side: the objects at the top of the scene, in creation order.
        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform._parent is null).ToList();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>
        /// Each call runs FixedUpdate exactly once before Update, on a fixed step. Unity may run
        /// FixedUpdate zero or several times in one frame.
        /// </summary>
        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.Advance();
            Input.BeginFrame();
            foreach (MonoBehaviour m in Live())
                if (!m._started)
                {
                    m._started = true;
                    Call(m, "Start");
                }
            foreach (MonoBehaviour m in Live())
                Call(m, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour m in Live())
                Call(m, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || !c.Ready)
                    continue;
                bool alive;
                try { alive = c.Advance(); }
                catch (Exception e) { Debug.LogException(e); alive = false; }
                if (!alive)
                    coroutines.Remove(c);
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>())
            .Where(m => m._awoken && m.enabled && !m._destroyed).ToList();

        internal static void Call(MonoBehaviour m, string name, params object[] args)
        {
            Type t = m.GetType();
            if (!_methods.TryGetValue((t, name), out MethodInfo method))
                _methods[(t, name)] = method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !m._destroyed)
                Call(m, method, args.Length == 0 ? null : args);
        }

        internal static void Call(MonoBehaviour m, MethodInfo method, object[] args)
        {
            try { method.Invoke(m, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // Awake and OnEnable for the scripts that have just become active.
        internal static void Awaken(GameObject go)
        {
            foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList())
                    Awaken(m);
        }

        internal static void Awaken(MonoBehaviour m)
        {
            if (!m._awoken)
            {
                m._awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled)
                Call(m, "OnEnable");
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform._children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>
        /// No OnDisable or OnDestroy is called on the destroyed scripts in this stub, unlike Unity.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (GameObject o in Tree(go).Reverse())
                {
                    o._destroyed = true;
                    o.components.ForEach(c => c._destroyed = true);
                    objects.Remove(o);
                }
                go.transform._parent?._children.Remove(go.transform);
                go.transform._parent = null;
                coroutines.RemoveAll(c => c.owner._destroyed);
            }
            else if (obj is Component c)
            {
                c._destroyed = true;
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
            }
        }

        internal static void LoadScene(Action build)
        {
            foreach (GameObject o in objects.Where(o => o.transform._parent is null && !o._keep).ToList())
                DestroyNow(o);
            destroys.Clear();
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject o in objects.Where(o => o.transform._parent is null && o.activeInHierarchy).ToList())
                Awaken(o);
        }

        // Copies the hierarchy; references inside the copy are pointed at the copied objects.
        internal static GameObject Clone(GameObject original, Transform parent, bool placed, Vector3 position = default, Quaternion rotation = default)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            bool wasLoading = loading;
            loading = true;
            try
            {
                copy = Copy(original, map);
                foreach (Component c in map.Values.OfType<Component>())
                    Relink(c, map);
            }
            finally { loading = wasLoading; }
            if (parent != null)
                copy.transform.SetParent(parent, false);
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            copy.name = original.name + "(Clone)";
            if (!loading && copy.activeInHierarchy)
                Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            Transform t = copy.transform, o = original.transform;
            map[o] = t;
            t.localPosition = o.localPosition;
            t.localRotation = o.localRotation;
            t.localScale = o.localScale;
            if (o is RectTransform r)
                ((RectTransform)t).sizeDelta = r.sizeDelta;
            foreach (Component c in original.components.Where(c => !(c is Transform) && !c._destroyed))
            {
                // The memberwise copy also carries private unserialized fields to the clone.
                // Unity's Instantiate leaves those fields at their initial values.
                Component cc = c.CloneRaw();
                cc.gameObject = copy;
                if (cc is MonoBehaviour m)
                    m._awoken = m._started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in o._children)
                Copy(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }

        /// <summary>
        /// Only fields holding an Object, or a generic list of Object types, are pointed at the
        /// copies. Arrays, lists of other types and nested class instances stay shared with the
        /// original after the memberwise copy. Unity's Instantiate remaps arrays too and gives the
        /// copy its own lists.
        /// </summary>
        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object copy))
                        f.SetValue(c, copy);
                    else if (v is System.Collections.IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        var fresh = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in list)
                            fresh.Add(item is Object io && map.TryGetValue(io, out Object ic) ? ic : item);
                        f.SetValue(c, fresh);
                    }
                }
        }
    }
}
