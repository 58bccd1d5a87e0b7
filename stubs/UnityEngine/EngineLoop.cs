// Stand-in for the Unity engine's player loop. The host calls RunFrame once a frame; the order
// follows Unity: Awake when a component is added to an active object (or when the object becomes
// active), Start before the first Update, Update, coroutines, LateUpdate, then the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyLater = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int s_building;
        private static int s_frame;

        /// <summary>The time step of one frame when the host gives none.</summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Every object that is in the scene and not destroyed.</summary>
        public static IReadOnlyList<GameObject> Objects => s_objects;

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void RunFrame(float deltaTime = FrameTime)
        {
            s_frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            MonoBehaviour[] behaviours = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (IsRunning(mb) && !mb.m_started)
                {
                    mb.m_started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (IsRunning(mb) && mb.m_started)
                {
                    Send(mb, "Update");
                }
            }
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (!c.m_endOfFrame && c.m_frame < s_frame && Time.time >= c.m_resumeTime && s_coroutines.Contains(c))
                {
                    Step(c);
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (IsRunning(mb) && mb.m_started)
                {
                    Send(mb, "LateUpdate");
                }
            }
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_endOfFrame && s_coroutines.Contains(c))
                {
                    Step(c);
                }
            }
            foreach (KeyValuePair<Object, float> pair in s_destroyLater.ToArray())
            {
                if (Time.time >= pair.Value)
                {
                    s_destroyLater.Remove(pair);
                    Object.Destroy(pair.Key);
                }
            }
        }

        /// <summary>Runs frames until seconds of game time have passed.</summary>
        public static void Run(float seconds, float deltaTime = FrameTime)
        {
            float end = Time.time + seconds - deltaTime / 2f;
            while (Time.time < end)
            {
                RunFrame(deltaTime);
            }
        }

        private static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.m_awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void DestroyLater(Object obj, float time)
        {
            s_destroyLater.Add(new KeyValuePair<Object, float>(obj, time));
        }

        /// <summary>Calls Awake on the behaviours of an object that became active, and of its children.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_awoken && !mb.m_destroyed)
                {
                    Awake(mb);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Wake(go.transform.GetChild(i).gameObject);
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.m_awoken = true;
            Send(mb, "Awake");
        }

        internal static void StopInactiveCoroutines()
        {
            s_coroutines.RemoveAll(c => !c.m_owner.gameObject.activeInHierarchy);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                s_coroutines.Remove(c);
                return;
            }
            object current = c.m_routine.Current;
            c.m_frame = s_frame;
            c.m_resumeTime = current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0f;
            c.m_endOfFrame = current is WaitForEndOfFrame;
        }

        /// <summary>
        /// A message method as Unity finds it: by name, public or not, declared on the type or a
        /// base type. With an argument, a method that takes one parameter is preferred.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            if (s_methods.TryGetValue((type, name, withArgument), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && count <= 1 && (found == null || count == (withArgument ? 1 : 0)))
                    {
                        found = m;
                    }
                }
            }
            s_methods[(type, name, withArgument)] = found;
            return found;
        }

        /// <summary>Calls a message method; an exception is logged, as Unity logs it, and the frame goes on.</summary>
        internal static void Invoke(object target, MethodInfo method, object value)
        {
            try
            {
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, false);
            if (method != null && method.GetParameters().Length == 0)
            {
                Invoke(mb, method, null);
            }
        }
    }
}
