// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform): a plain object tree with Unity's lifecycle messages, run by Engine (CoreLoop.cs). Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        [NonSerialized] private static int nextId;
        [NonSerialized] private readonly int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        /// <summary>
        /// Returns the name and the short type name, such as "Cube (GameObject)", while Unity
        /// prints the full type name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// This is plain reference equality, so a destroyed object does not Equals null here. In
        /// Unity, Equals treats a destroyed object as equal to null, the same way == does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        private static bool IsDead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null))
            {
                return IsDead(b);
            }
            if (ReferenceEquals(b, null))
            {
                return IsDead(a);
            }
            return false;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsDead(o);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsDead(obj))
            {
                return;
            }
            Engine.ScheduleDestroy(obj, t);
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Marks the root of whatever hierarchy the object sits in. Unity accepts only root
                // objects or components on them, and for a child it gives a warning and keeps
                // nothing.
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjects(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjects(typeof(T)).Cast<T>().ToArray();
        }

        private static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled))
                    {
                        yield return c;
                    }
                }
            }
        }
    }

    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal static readonly List<GameObject> all = new List<GameObject>();
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keptOnLoad;
        [NonSerialized] internal bool active = true;

        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (!asset)
            {
                all.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed || !active)
                {
                    return false;
                }
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string t)
        {
            // A plain string comparison, so an undefined tag simply gives false here. Unity also
            // logs an error that the tag is not defined.
            return tag == t;
        }

        public void SetActive(bool value)
        {
            // On a destroyed object this returns quietly, while Unity throws a
            // MissingReferenceException when a destroyed object is used.
            if (active == value || destroyed)
            {
                return;
            }
            List<GameObject> before = Subtree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            Engine.ApplyActivation(this, before);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject g in child.gameObject.Subtree())
                {
                    yield return g;
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            if (c is Transform)
            {
                return c;
            }
            if (activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        internal Component AddComponentSilently(Type type, bool required = true)
        {
            if (type == typeof(Transform))
            {
                return transform;
            }
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform rt)
                {
                    return rt;
                }
                RectTransform r = new RectTransform();
                r.gameObject = this;
                r.CopyFrom(transform);
                components[0] = r;
                return r;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerializedDefaults(c, 0);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true).Where(a => required))
            {
                if (GetComponent(rc.type) == null)
                {
                    AddComponentSilently(rc.type);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Subtree().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Matches only the whole name. Unity also reads a name containing '/' as a path down
            // the hierarchy, which this stub does not do.
            return all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Engine.Call(mb, methodName, value);
                }
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            List<GameObject> tree = Subtree().ToList();
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && g.activeInHierarchy && mb.enabled && mb.awoken)
                    {
                        Engine.Call(mb, "OnDisable", null);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        Engine.Call(mb, "OnDestroy", null);
                    }
                    c.destroyed = true;
                }
                g.destroyed = true;
                all.Remove(g);
            }
            Transform p = transform.parent;
            if (p != null)
            {
                p.children.Remove(transform);
            }
        }
    }

    public partial class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
            internal set { go = value; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string t)
        {
            return go.tag == t;
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            go.SendMessage(methodName, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (this is Transform)
            {
                // A Transform is silently kept here, while Unity logs an error that a Transform
                // cannot be destroyed and points to destroying the GameObject instead.
                return;
            }
            if (this is MonoBehaviour mb && mb.awoken)
            {
                if (go.activeInHierarchy && mb.enabled)
                {
                    Engine.Call(mb, "OnDisable", null);
                }
                Engine.Call(mb, "OnDestroy", null);
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy && !destroyed)
                {
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
                    if (!value)
                    {
                        // Disabling the behaviour drops its coroutines here. In Unity, disabling a
                        // MonoBehaviour leaves its coroutines running, and only deactivating the
                        // GameObject or destroying the behaviour stops them.
                        mb.coroutines.Clear();
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabled && go.activeInHierarchy; }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<Engine.Invocation> invocations = new List<Engine.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even when the GameObject is inactive, while Unity refuses that case with an
            // error and starts nothing.
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step(this);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines)
            {
                c.done = true;
            }
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            invocations.Add(new Engine.Invocation { method = methodName, due = Time.time + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Engine.Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            invocations.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invocations.RemoveAll(i => i.method == methodName);
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            localPos = other.localPos;
            localRot = other.localRot;
            localScl = other.localScl;
            parentTransform = other.parentTransform;
            children.AddRange(other.children);
            foreach (Transform c in children)
            {
                c.parentTransform = this;
            }
            if (parentTransform != null)
            {
                int i = parentTransform.children.IndexOf(other);
                parentTransform.children[i] = this;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRot * Vector3.Scale(localScl, p) + localPos;
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 v = parentTransform == null ? w : parentTransform.InverseTransformPoint(w);
            v = Quaternion.Inverse(localRot) * (v - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            GameObject self = gameObject;
            List<GameObject> before = self.Subtree().Where(g => g.activeInHierarchy).ToList();
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.ApplyActivation(self, before);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, rather
            // than Unity's UnityException that the child is out of bounds.
            return children[index];
        }

        public int GetSiblingIndex()
        {
            // A root object gives 0 here, and SetSiblingIndex does nothing for it. Unity gives and
            // sets a root's order among the scene's root objects.
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
            {
                return;
            }
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRot = localRot * Quaternion.Euler(eulers);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRot = localRot * Quaternion.AngleAxis(angle, axis);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public sealed partial class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }
}
