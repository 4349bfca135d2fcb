// Stand-in for the Unity engine: objects, components, the hierarchy and the messages sent to scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Object has no == overload here, so a destroyed object still compares unequal to null; Unity
    /// makes a destroyed object equal null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
            {
                EngineHost.destroys.Add((EngineHost.time + t, obj));
            }
        }

        // Copies the whole hierarchy, then points every field that referred into the original at its copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Clone(original as GameObject ?? ((Component)(Object)original).gameObject, map);
            foreach (Object o in map.Values.ToList())
            {
                if (o is Component c && !(c is Transform))
                {
                    Repoint(c, map);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.WakeTree();
            return (T)map[original];
        }

        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n))
                    {
                        f.SetValue(c, n);
                    }
                    else if (v is Object[] a && a.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var b = (Object[])a.Clone();
                        for (int i = 0; i < b.Length; i++)
                        {
                            if (b[i] != null && map.TryGetValue(b[i], out n)) b[i] = n;
                        }
                        f.SetValue(c, b);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was)
            {
                WakeTree();
            }
        }

        // Awake (once) and OnEnable for the behaviours that have just become active in the hierarchy.
        internal void WakeTree()
        {
            if (EngineHost.building || destroyed || !activeInHierarchy) return;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                m.Wake();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.WakeTree();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy && !EngineHost.building)
            {
                m.Wake();
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour || c is Animator || c is ParticleSystem)
            {
                EngineHost.behaviours.Add((Behaviour)c);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (c == null && child.gameObject.activeSelf) c = child.gameObject.GetComponentInChildren<T>();
            }
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                m.Call(methodName, value);
            }
        }

        /// <summary>
        /// Compares the name only; Unity's Find also accepts a path through parents.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name here, where Unity appends (Clone).
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and unserialized ones too, so a
                // reference-type field such as a list is shared with the original; Unity copies
                // only serialized fields and gives the rest their initial values.
                Component k = c.Copy();
                if (k is Behaviour b) b.awoken = b.started = false;
                go.Attach(k);
                map[c] = k;
            }
            foreach (Transform child in src.transform.children)
            {
                Clone(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled sends no OnEnable or OnDisable in this stub, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
        internal bool awoken, started;
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(System.Type, string, bool), MethodInfo> methods = new Dictionary<(System.Type, string, bool), MethodInfo>();

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((EngineHost.time + time, this, methodName));

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled) Call("OnEnable");
        }

        // Finds the message by name at any access level; with a value, the one-parameter form comes first.
        internal void Call(string method, object value = null)
        {
            var key = (GetType(), method, value != null);
            if (!methods.TryGetValue(key, out MethodInfo mi))
            {
                var all = new List<MethodInfo>();
                for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    all.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.Name == method && m.GetParameters().Length < 2));
                }
                methods[key] = mi = all.OrderBy(m => m.GetParameters().Length != (value != null ? 1 : 0)).FirstOrDefault();
            }
            // A method that is not found is skipped silently, and this also covers SendMessage and
            // Invoke; Unity reports a missing SendMessage receiver as an error and logs an Invoke
            // it cannot call.
            if (mi == null) return;
            try
            {
                ParameterInfo[] ps = mi.GetParameters();
                mi.Invoke(this, ps.Length == 0 ? null : new[] { System.Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
            }
            catch (System.Exception e)
            {
                EngineHost.Report(e is TargetInvocationException t ? t.InnerException : e);
            }
        }
    }
}
