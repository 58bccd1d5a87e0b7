// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour. There is no renderer, physics or editor: objects live in one list,
// messages (Awake, Start, Update, ...) are found by name as Unity finds them, and EngineLoop runs
// the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool m_destroyed;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other == null ? m_destroyed : ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Instantiates a prefab that Resources.Load returned.</summary>
        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject prefab && prefab.m_viewSpec != null)
            {
                return Resources.Build(prefab);
            }
            throw new NotSupportedException("only prefabs loaded by Resources.Load can be instantiated");
        }

        /// <summary>Destroys the object now, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
            {
                return;
            }
            // With no delay the object goes at once, so later code in the same frame already sees
            // it as null. Unity's Destroy waits until the current frame's updates are done.
            if (t > 0f)
            {
                EngineLoop.DestroyLater(obj, Time.time + t);
            }
            else if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.m_components.Remove(c);
                c.Release();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // The root of whatever hierarchy holds the object is marked. Unity instead warns
                // when the object is not a root and does not keep it.
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;
        internal System.Text.Json.JsonElement? m_viewSpec;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Component t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            if (inScene)
            {
                EngineLoop.s_objects.Add(this);
            }
        }

        public Transform transform => (Transform)m_components[0];

        public GameObject gameObject => this;

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Only whole names match here, whereas Unity's Find also takes a '/' path through the
            // hierarchy.
            return EngineLoop.s_objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            // Activation here only runs Awake. Unlike Unity, no OnEnable or OnDisable is sent on
            // activation, deactivation or AddComponent.
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            if (activeInHierarchy && !wasActive)
            {
                EngineLoop.Wake(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                // Deactivating an object stops the coroutines of its behaviours and their children.
                EngineLoop.StopInactiveCoroutines();
            }
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        public Component GetComponent(Type type) => m_components.Find(type.IsInstanceOfType);

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineLoop.s_behaviours.Add(mb);
                if (activeInHierarchy && EngineLoop.s_building == 0)
                {
                    EngineLoop.Awake(mb);
                }
            }
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // Every component gets the message even when the object is inactive, whereas Unity
            // sends no messages to inactive objects.
            foreach (Component c in m_components.ToArray())
            {
                MethodInfo method = EngineLoop.FindMethod(c.GetType(), methodName, value != null);
                if (method != null && c is MonoBehaviour)
                {
                    received = true;
                    EngineLoop.Invoke(c, method, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        internal void DestroyTree()
        {
            if (m_destroyed)
            {
                return;
            }
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                transform.GetChild(i).gameObject.DestroyTree();
            }
            transform.parent?.m_children.Remove(transform);
            EngineLoop.s_objects.Remove(this);
            m_destroyed = true;
            foreach (Component c in m_components.ToArray())
            {
                c.Release();
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;

        public Transform transform => m_gameObject.transform;

        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() where T : class => m_gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => m_gameObject.GetComponentInChildren<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        internal virtual void Release()
        {
            m_destroyed = true;
        }
    }

    /// <summary>
    /// Position, parent and children. World position is the sum of the local positions up the
    /// hierarchy: there is no rotation or scale in the stand-in's world space.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A stored field that rotation never changes, unlike Unity's forward, which is derived
        /// from the rotation.
        /// </summary>
        public Vector3 forward = Vector3.forward;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            if (!wasActive && gameObject.activeInHierarchy)
            {
                EngineLoop.Wake(gameObject);
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform root => m_parent == null ? this : m_parent.root;

        public int childCount => m_children.Count;

        public Transform GetChild(int index) => m_children[index];

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (string part in path.Split('/'))
            {
                cur = cur?.m_children.Find(t => t.name == part);
            }
            return cur;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Disabling only keeps Start, Update and LateUpdate from being called by the loop. Unlike
        /// Unity, no OnEnable or OnDisable is sent when this changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine, null);
        }

        /// <summary>Starts the method of that name that returns an IEnumerator.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = EngineLoop.FindMethod(GetType(), methodName, false);
            return EngineLoop.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.s_coroutines.RemoveAll(c => c.m_owner == this);
        }

        /// <summary>Stops the coroutines started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            EngineLoop.s_coroutines.RemoveAll(c => c.m_owner == this && c.m_methodName == methodName);
        }

        internal override void Release()
        {
            if (m_awoken)
            {
                EngineLoop.Send(this, "OnDestroy");
            }
            base.Release();
            EngineLoop.s_behaviours.Remove(this);
            EngineLoop.s_coroutines.RemoveAll(c => c.m_owner == this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal int m_frame;
        internal float m_resumeTime;
        internal bool m_endOfFrame;
    }
}
