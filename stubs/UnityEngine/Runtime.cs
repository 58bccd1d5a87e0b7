// Stand-in for the Unity engine's runtime services (Time, Application, Debug, Screen, Camera,
// Collider, yield instructions, attributes): plain versions with no device behind them.
using System;

namespace UnityEngine
{
    /// <summary>Game time, advanced by EngineLoop.RunFrame.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Application
    {
        /// <summary>False unless the host says it runs in the editor.</summary>
        public static bool isEditor { get; set; }

        /// <summary>Raised when the game asks to quit.</summary>
        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        /// <summary>Where the game keeps its files; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static string loadedLevelName { get; private set; } = string.Empty;

        /// <summary>
        /// Loads a scene. Scenes have no content of their own here, so loading one destroys every
        /// object that DontDestroyOnLoad did not keep.
        /// </summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in EngineLoop.s_objects.ToArray())
            {
                if (go != null && go.transform.parent == null && !go.m_dontDestroyOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            loadedLevelName = name;
        }
    }

    /// <summary>A text file under Resources, as Resources.Load returns it.</summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// There is no Java here: a stand-in registers a handler for a Java class name, and CallStatic
    /// hands the call to it. Calls made before the handler registers wait for it.
    /// </summary>
    public class AndroidJavaClass
    {
        private static readonly System.Collections.Generic.Dictionary<string, Action<string, object[]>> s_handlers = new System.Collections.Generic.Dictionary<string, Action<string, object[]>>();
        private static readonly System.Collections.Generic.List<(string, string, object[])> s_waiting = new System.Collections.Generic.List<(string, string, object[])>();
        private readonly string m_className;

        public AndroidJavaClass(string className) { m_className = className; }

        public static void RegisterHandler(string className, Action<string, object[]> handler)
        {
            s_handlers[className] = handler;
            foreach ((string, string, object[]) call in s_waiting.FindAll(c => c.Item1 == className))
            {
                s_waiting.Remove(call);
                handler(call.Item2, call.Item3);
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (s_handlers.TryGetValue(m_className, out Action<string, object[]> handler))
            {
                handler(methodName, args);
            }
            else
            {
                s_waiting.Add((m_className, methodName, args));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// An orthographic camera looking down +z with no rotation: WorldToScreenPoint is the plain
    /// orthographic projection onto the camera's pixel rect.
    /// </summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 1f;

        /// <summary>The first enabled, active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.s_objects)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelHeight = rect.height * Screen.height;
            float pixelsPerUnit = pixelHeight / (2f * orthographicSize);
            Vector3 d = position - transform.position;
            return new Vector3(rect.x * Screen.width + rect.width * Screen.width / 2f + d.x * pixelsPerUnit,
                rect.y * Screen.height + pixelHeight / 2f + d.y * pixelsPerUnit, d.z);
        }
    }

    public class Collider : Component { }

    public static class QualitySettings
    {
        private static int s_level;

        public static int GetQualityLevel() => s_level;

        public static void SetQualityLevel(int index) { s_level = index; }
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
