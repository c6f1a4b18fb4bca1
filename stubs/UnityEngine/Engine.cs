// A plain stand-in for the Unity engine as the Android player runs the game, written from the scripts'
// calls and not Unity's code: a scene of named GameObjects (a name holds the path that GameObject.Find
// is given), their MonoBehaviours run frame by frame by Application.RunFrame, time, random numbers, and
// a log on standard output. It holds only what the scripts, the start and the tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;

        // One frame: on each object still active when its turn comes, Start once, then Update.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (GameObject o in GameObject.scene.ToArray())
                if (o.activeSelf)
                    o.RunFrame();
        }
    }

    public static class Time
    {
        public static float deltaTime;

        public static float realtimeSinceStartup =>
            (float)(System.DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime).TotalSeconds;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger logger = new Logger();

        public static void Log(object message)
        {
            if (logger.logEnabled)
                System.Console.WriteLine(message);
        }

        public static void LogError(object message) => Log(message);
    }

    public class Object
    {
        // Kept across scene loads; the stand-in loads no other scene, so this only marks the object.
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> scene = new List<GameObject>();

        public string name;

        public bool kept;

        public bool activeSelf { get; private set; } = true;

        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components.ToArray())
                component.Message(methodName);
        }

        internal void RunFrame()
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                if (!component.started)
                {
                    component.started = true;
                    component.Message("Start");
                }
                component.Message("Update");
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        internal bool started;

        internal void Message(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}
