// Stand-in for the Unity engine's object model (the engine is not rebuilt here): objects, game
// objects, components and transforms, with Unity's rules for copying, destroying, finding and
// activating them. Only what the game's scripts, the other stand-ins and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Unity's rule: a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        // Copies the whole tree of the original's game object; references inside it point at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map);
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (!SceneManager.loading && copy.activeInHierarchy) copy.Activate();
            return (T)map[original];
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    // Only fields that hold a single object or an array are pointed at the copies.
                    // A List field keeps referring to the originals, unlike Unity, which also
                    // remaps references stored in serialized lists.
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Object[] array && array.Any(e => (object)e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if ((object)copy[i] != null && map.TryGetValue(copy[i], out mapped)) copy[i] = mapped;
                        f.SetValue(c, copy);
                    }
                }
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                PlayerLoop.After(t, () => Destroy(obj));
                return;
            }
            // Destruction happens at once here, not at the end of the frame as in Unity. Only
            // OnDisable is sent; the behaviours get no OnDestroy call.
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.Deactivate();
                go.transform.Detach();
                go.MarkDestroyed();
            }
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy) c.Deactivate();
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // Active game objects, depth first from the scene's roots.
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<Transform>(SceneManager.roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return ActiveObjects().SelectMany(g => g.components).Where(c => !(c is Behaviour b) || b.enabled).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, where setting a tag that is not
        /// defined in the project is an error.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            Attach(componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            SceneManager.roots.Add(transform);
            foreach (Type type in componentTypes.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        GameObject() { }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!SceneManager.loading && activeInHierarchy) c.Activate();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (SceneManager.loading) return;
            if (!was && activeInHierarchy) Activate();
            else if (was && !activeInHierarchy) Deactivate();
        }

        // Awake the first time, then OnEnable, for every component that has just become active.
        internal void Activate()
        {
            foreach (Component c in components.ToArray()) if (!destroyed) c.Activate();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray()) c.Deactivate();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = name, tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            foreach (Component c in components)
            {
                Component clone = c.Clone();
                copy.Attach(clone);
                map[c] = clone;
            }
            SceneManager.roots.Add(copy.transform);
            foreach (Transform child in transform.children)
                child.gameObject.Copy(map).transform.SetParent(copy.transform, false);
            return copy;
        }

        public static GameObject Find(string name) { return ActiveObjects().FirstOrDefault(g => g.name == name); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return ActiveObjects().Where(g => g.tag == tag).ToArray(); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray()) PlayerLoop.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        /// <summary>
        /// MemberwiseClone copies every field, including private and non-serialized ones. Unity's
        /// Instantiate copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
        internal virtual void Activate() { }
        internal virtual void Deactivate() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override Component Clone()
        {
            var clone = (Behaviour)base.Clone();
            clone.awoken = clone.started = false;
            return clone;
        }

        internal override void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                PlayerLoop.Send(this, "Awake");
            }
            if (isEnabled && !destroyed) PlayerLoop.Send(this, "OnEnable");
        }

        internal override void Deactivate()
        {
            if (isEnabled && awoken) PlayerLoop.Send(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Start(this, routine); }
        public void StopAllCoroutines() { PlayerLoop.Stop(this); }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.After(time, () => { if (!destroyed) PlayerLoop.Send(this, methodName); });
        }

        // Unity stops a behaviour's coroutines when its object goes inactive.
        internal override void Deactivate()
        {
            base.Deactivate();
            StopAllCoroutines();
        }
    }

    // Positions and angles add up the parents' (translation only, no rotation of children).
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return Siblings.IndexOf(this); }
        List<Transform> Siblings { get { return parentTransform == null ? SceneManager.roots : parentTransform.children; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position, worldAngles = eulerAngles;
            Detach();
            parentTransform = newParent;
            Siblings.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldAngles;
            }
        }

        internal void Detach()
        {
            Siblings.Remove(this);
            parentTransform = null;
        }

        internal override Component Clone()
        {
            var clone = (Transform)base.Clone();
            clone.parentTransform = null;
            clone.children = new List<Transform>();
            return clone;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
