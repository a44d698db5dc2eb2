// Stand-in for the Unity engine (not rebuilt): the object model. Object, GameObject, Component,
// Behaviour and Transform, with Unity's destroyed-object null, placeholders for unwritten content
// and the filling of null component fields (the README's Layout names each stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Gives the bare name in this stub, whereas Unity's ToString adds the type in parentheses
        /// after the name.
        /// </summary>
        public override string ToString() { return name; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject) return ((GameObject)original).Clone();
            if (original is Component) return ((Component)original).gameObject.Clone().GetComponent(original.GetType());
            // Any other kind of object comes back as the same instance in this stub, whereas Unity
            // makes and returns a copy.
            return original;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.ScheduleDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        /// <summary>An asset (a loaded prefab): outside the scene, no messages run on it.</summary>
        internal bool isAsset;
        /// <summary>Stands for unwritten content: lacking components and children are made on demand.</summary>
        internal bool isPlaceholder;
        internal long serial;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            components.Add(new Transform { gameObjectRef = this });
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return !isAsset && !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Host.ActiveChanged(this, now);
        }


        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Host.CreateComponent(this, type, null);
            Host.Filled(c, new HashSet<Type>());
            if (activeInHierarchy) Host.AwakeNew(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // A placeholder object adds a missing concrete component and returns it, whereas
            // Unity's GetComponent never adds one and gives null.
            if (isPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                if (Host.CallMessage(c, methodName, value)) found = true;
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject go in Host.Live())
                {
                    if (go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                    Transform t = go.transform;
                    for (int i = 1; i < parts.Length && t != null; i++) t = t.FindExisting(parts[i]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Host.Live()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException; FindWithTag behaves the same way through this method.
            foreach (GameObject go in Host.Live()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Instantiate: a deep copy of the hierarchy, references inside it pointed at the copy.</summary>
        internal GameObject Clone()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(this, null, map);
            copy.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    Host.CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Host.ActiveChanged(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.isPlaceholder = source.isPlaceholder;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyPose(source.transform);
            if (parent != null) copy.transform.AttachTo(parent);
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = Host.CreateComponent(copy, c.GetType(), c);
            foreach (Transform child in source.transform.children.ToArray())
                if (!child.gameObject.destroyed) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        internal bool awoken, started, enabledValue = true;
        internal long serial;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awoken && gameObjectRef.activeInHierarchy)
                {
                    if (value) { Host.CallMessage(this, "OnEnable", null); }
                    else Host.CallMessage(this, "OnDisable", null);
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            AttachTo(p);
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (was != now) Host.ActiveChanged(gameObject, now);
        }
        internal void AttachTo(Transform p)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
        }
        internal void CopyPose(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
        }

        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get
            {
                Vector3 p = localPosition;
                for (Transform t = parentValue; t != null; t = t.parentValue)
                    p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
                return p;
            }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 origin = parentValue.position;
                Vector3 scale = parentValue.lossyScale;
                Vector3 d = Quaternion.Inverse(parentValue.rotation) * (value - origin);
                localPosition = new Vector3(Div(d.x, scale.x), Div(d.y, scale.y), Div(d.z, scale.z));
            }
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform t = parentValue; t != null; t = t.parentValue) s = Vector3.Scale(s, t.localScale);
                return s;
            }
        }
        public Quaternion rotation
        {
            get
            {
                Quaternion r = localRotation;
                for (Transform t = parentValue; t != null; t = t.parentValue) r = t.localRotation * r;
                return r;
            }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Transform GetChild(int index)
        {
            if (index < children.Count) return children[index];
            // A placeholder makes children named Child0, Child1 and so on up to the index, instead
            // of throwing as Unity does; for example, index 2 on a childless placeholder makes
            // three children and returns Child2.
            if (gameObject.isPlaceholder)
            {
                Transform made = null;
                while (children.Count <= index) made = Host.MakeChild(gameObject, "Child" + children.Count).transform;
                return made;
            }
            throw new UnityException("Transform child out of bounds");
        }

        internal Transform FindExisting(string n)
        {
            if (n.Contains("/"))
            {
                Transform t = this;
                foreach (string part in n.Split('/')) { t = t.FindExisting(part); if (t == null) return null; }
                return t;
            }
            foreach (Transform c in children) if (c.name == n && !c.gameObject.destroyed) return c;
            return null;
        }
        public Transform Find(string n)
        {
            Transform t = FindExisting(n);
            // On a placeholder, a missing child given by a single name is made and returned,
            // whereas Unity's Find returns null.
            if (t == null && gameObject.isPlaceholder && !n.Contains("/")) t = Host.MakeChild(gameObject, n).transform;
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal T GetComponentInChildren<T>()
        {
            foreach (Component c in gameObject.components) if (c is T && !c.destroyed) return (T)(object)c;
            foreach (Transform child in children)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                T found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive, true);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive, bool top)
        {
            if (!top && !includeInactive && !gameObject.activeSelf) return;
            if (gameObject.destroyed) return;
            foreach (Component c in gameObject.components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            foreach (Transform child in children) child.Collect(list, includeInactive, false);
        }

    }

    public class UnityException : Exception { public UnityException(string m) : base(m) { } }
}
