// Unity engine stand-in: GameObject, a named node holding components, active or not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool m_activeSelf = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            EngineLoop.gameObjects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        void attach(Component c) { c.m_gameObject = this; components.Add(c); }

        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            activeChanged(was);
        }

        //! Sends OnEnable/OnDisable (and first Awake) through the hierarchy when its active state has changed from 'was'.
        internal void activeChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was == now) return;
            foreach (GameObject go in hierarchy())
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                {
                    if (now) b.wake();
                    else { if (b.enabled && b.m_awoken) b.callMessage("OnDisable"); (b as MonoBehaviour)?.stopEverything(false); }
                }
        }

        internal IEnumerable<GameObject> hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.hierarchy()) yield return go;
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return transform;
                Transform t = (Transform)Activator.CreateInstance(type, true);
                transform.replaceBy(t);
                components[components.IndexOf(transform)] = t;
                t.m_gameObject = this;
                transform = t;
                return t;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            attach(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (c is Behaviour b && activeInHierarchy) b.wake();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_destroyed); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray(); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return hierarchy().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.GetComponents(type)).ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        /// <summary>
        /// Any string is compared, so an undefined tag gives false here, whereas Unity reports an
        /// error for a tag that is not in its tag list.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        //! Calls the method on every MonoBehaviour of this object, like Unity's message system.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // No active check is made here, whereas Unity's SendMessage sends nothing to an
            // inactive object.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= b.callMessage(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        //! Finds an active object by name, or by path ("Root/child") from an object named as the path's first part.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.gameObjects.ToList())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        //! Instantiate's work: the hierarchy is copied, then every field of every component copied with references inside the hierarchy remapped.
        internal Object cloneHierarchy(Component wanted)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = cloneNode(null, map);
            root.name = name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component src) copyFields(src, (Component)pair.Value, map);
            foreach (GameObject go in root.hierarchy().ToList())
                if (go.activeInHierarchy) foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) b.wake();
            return wanted == null ? root : map[wanted];
        }

        GameObject cloneNode(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { layer = layer, tag = tag, m_activeSelf = m_activeSelf };
            map[this] = copy;
            if (transform.GetType() != typeof(Transform)) copy.AddComponent(transform.GetType());
            copy.transform.copyLocal(transform);
            map[transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.cloneNode(copy.transform, map);
            return copy;
        }

        static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_enabled = sb.m_enabled;
            // Every instance field is copied, private and unserialised ones included. Only arrays
            // and List<T> are copied as new collections, so a dictionary or other reference type
            // ends up shared with the original. Unity copies only serialised fields and leaves the
            // others as the new instance's field initialisers set them.
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, remap(f.GetValue(src), map));
        }

        //! Like Unity's serialization, arrays and lists are copied, and references into the cloned hierarchy point at the clones.
        static object remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : v;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is System.Collections.IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
