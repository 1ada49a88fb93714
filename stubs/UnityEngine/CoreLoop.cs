// Stand-in for Unity's player loop, Time, coroutines, Invoke and Instantiate's deep copy. A host or a test drives it
// frame by frame with Engine.Step. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The player loop. Order in a frame: Time, FrameStarting, Start, FixedUpdate, PhysicsStep, Update,
    /// Invoke timers, coroutines, Tweens, LateUpdate, scene load, end-of-frame Destroy, FrameEnded.</summary>
    public static partial class Engine
    {
        internal class Invocation
        {
            public string method;
            public float due;
            public float rate;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        /// <summary>Exceptions thrown by game code inside messages, logged and swallowed as Unity does.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static int frameCount { get; private set; }

        public static event Action Resetting;
        public static event Action FrameStarting;
        public static event Action PhysicsStep;
        public static event Action Tweens;
        public static event Action FrameEnded;

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray())
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
            GameObject.all.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            exceptions.Clear();
            frameCount = 0;
            Time.ResetClock();
            SceneManager.ResetScenes();
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Application.ResetState();
            Resetting?.Invoke();
        }

        public static void Run(float seconds, float frame = 1f / 30f)
        {
            for (float t = 0f; t < seconds - 1e-6f; t += frame)
            {
                Step(Math.Min(frame, seconds - t));
            }
        }

        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            FrameStarting?.Invoke();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per Step, whatever the frame length. Unity instead
            // runs it zero or more times a frame at the fixed timestep, Time.fixedDeltaTime. So
            // code written for the physics rate sees one call per frame here.
            Broadcast("FixedUpdate");
            PhysicsStep?.Invoke();
            Broadcast("Update");
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                foreach (Invocation inv in mb.invocations.ToArray())
                {
                    if (mb.destroyed || Time.time < inv.due - 1e-5f || !mb.invocations.Contains(inv))
                    {
                        continue;
                    }
                    if (inv.rate < 0f)
                    {
                        mb.invocations.Remove(inv);
                    }
                    else
                    {
                        inv.due += Math.Max(inv.rate, 1e-4f);
                    }
                    Call(mb, inv.method, null);
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                foreach (Coroutine c in mb.coroutines.ToArray())
                {
                    if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        c.Step(mb);
                    }
                }
                mb.coroutines.RemoveAll(c => c.done);
            }
            Tweens?.Invoke();
            Broadcast("LateUpdate");
            SceneManager.ProcessPending();
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
            {
                if (d.Value <= Time.time + 1e-5f)
                {
                    destroyQueue.Remove(d);
                    d.Key.DestroyNow();
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
            FrameEnded?.Invoke();
            frameCount++;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, message, null);
                }
            }
        }

        /// <summary>Awake (once) and OnEnable for a component whose object is now active in the hierarchy.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable", null);
            }
        }

        internal static void ApplyActivation(GameObject root, List<GameObject> before)
        {
            List<GameObject> after = root.Subtree().Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject g in before.Where(g => !after.Contains(g)))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed)
                    {
                        Call(mb, "OnDisable", null);
                        mb.StopAllCoroutines();
                    }
                }
            }
            foreach (GameObject g in after.Where(g => !before.Contains(g)))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (g.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        /// <summary>Calls a message by name on a behaviour: a method with no parameter, or with one that takes the value.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg);
            if (m == null)
            {
                return;
            }
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMethod(Type type, string name, object arg)
        {
            string key = type.FullName + ":" + name;
            if (!methodCache.TryGetValue(key, out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                            && !list.Any(x => x.GetParameters().Length == m.GetParameters().Length))
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                methodCache[key] = found;
            }
            MethodInfo none = found.FirstOrDefault(m => m.GetParameters().Length == 0);
            MethodInfo one = found.FirstOrDefault(m => m.GetParameters().Length == 1
                && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
            return arg != null ? one ?? none : none ?? one;
        }

        internal static void Report(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }
    }

    public static partial class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            // Any frame length is taken as given, so Step(5) yields a deltaTime of 5. Unity clamps
            // deltaTime to Time.maximumDeltaTime, which defaults to about a third of a second.
            deltaTime = seconds * timeScale;
            time += deltaTime;
            unscaledTime += seconds;
        }

        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            timeScale = 1f;
        }
    }

    public partial class YieldInstruction
    {
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed partial class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private float due;
        private bool realtime;
        private int lastFrame = -1;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            stack.Push(routine);
        }

        internal void Step(MonoBehaviour owner)
        {
            if (done || lastFrame == Engine.frameCount)
            {
                return;
            }
            if (waitFor is WaitForSeconds || waitFor is WaitForSecondsRealtime)
            {
                if ((realtime ? Time.unscaledTime : Time.time) < due - 1e-5f)
                {
                    return;
                }
            }
            else if (waitFor is Coroutine c && !c.done || waitFor is AsyncOperation op && !op.isDone)
            {
                return;
            }
            waitFor = null;
            lastFrame = Engine.frameCount;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = y;
                if (y is WaitForSeconds w)
                {
                    due = Time.time + w.seconds;
                    realtime = false;
                }
                else if (y is WaitForSecondsRealtime r)
                {
                    due = Time.unscaledTime + r.seconds;
                    realtime = true;
                }
                return;
            }
            done = true;
        }
    }

    /// <summary>Instantiate: a deep copy of a hierarchy, its components and their serialized field values, with
    /// references inside the copy re-pointed to the copy.</summary>
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            // Only a GameObject or a Component can be copied here. Any other Object, such as a
            // ScriptableObject, fails this cast and throws, whereas Unity's Instantiate copies it.
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component sc)
                {
                    CopyFields(sc, pair.Value, map, 0);
                }
            }
            copy.name = src.name + "(Clone)";
            Transform t = copy.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            else if (parent == null || worldStays)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }
            Engine.ApplyActivation(copy, new List<GameObject>());
            return map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, false);
            g.tag = src.tag;
            g.layer = src.layer;
            g.active = src.activeSelf;
            map[src] = g;
            foreach (Component c in src.components)
            {
                if (!c.destroyed)
                {
                    map[c] = g.AddComponentSilently(c.GetType(), false);
                }
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        /// <summary>As Unity's serializer does for a new component of the game: a null serialized string becomes "",
        /// a null list or one-dimensional array an empty one (other arrays are not serialized and stay null), a null
        /// serializable class (a UnityEvent among them) a new instance.</summary>
        internal static void FillSerializedDefaults(object obj, int depth)
        {
            for (Type t = obj.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null
                        || f.GetValue(obj) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                    {
                        f.SetValue(obj, "");
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(obj, Activator.CreateInstance(ft));
                    }
                    else if (depth < 7 && ft.IsClass && !ft.IsAbstract && !ft.IsArray && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && (ft.Attributes & TypeAttributes.Serializable) != 0)
                    {
                        object v = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft);
                        ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                        ctor?.Invoke(v, null);
                        FillSerializedDefaults(v, depth + 1);
                        f.SetValue(obj, v);
                    }
                }
            }
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (!engine && (f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    object v = CloneValue(f.GetValue(src), map, engine, depth);
                    if (v != Skip)
                    {
                        f.SetValue(dst, v);
                    }
                }
            }
        }

        private static object CloneValue(object v, Dictionary<Object, Object> map, bool engine, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object c) ? c : o;
            }
            if (v is Delegate)
            {
                return engine ? null : Skip;
            }
            if (v is Events.UnityEventBase)
            {
                // A UnityEvent becomes a new empty instance, so the copy loses the listeners set
                // in the inspector. Unity's Instantiate keeps those as persistent calls.
                return Activator.CreateInstance(v.GetType(), true);
            }
            if (depth > 8)
            {
                return Skip;
            }
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e = CloneValue(arr.GetValue(i), map, engine, depth + 1);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v)
                {
                    object ce = CloneValue(e, map, engine, depth + 1);
                    list.Add(ce == Skip ? null : ce);
                }
                return list;
            }
            if ((type.Attributes & TypeAttributes.Serializable) != 0)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return engine ? v : Skip;
        }
    }
}
