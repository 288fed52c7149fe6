// Stand-in for the game engine: its objects and components, and the host side that runs a scene's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static float time;
        static readonly List<IEnumerator> running = new List<IEnumerator>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static string lastScreen;

        public static void NewScene()
        {
            scene.Clear();
            running.Clear();
            started.Clear();
            lastScreen = null;
            SceneManager.sceneAsked = null;
            GUI.typing.Clear();
            GUI.clicking = null;
        }

        // Runs one frame; tells whether a coroutine was running when it began or when it ended.
        public static bool Frame()
        {
            IEnumerator[] waiting = running.ToArray();
            List<MonoBehaviour> components = Components();
            foreach (MonoBehaviour c in components)
            {
                if (started.Add(c) && Call(c, "Start") is IEnumerator e) c.StartCoroutine(e);
            }
            foreach (MonoBehaviour c in components) Call(c, "Update");
            foreach (IEnumerator e in waiting)
            {
                if (Ready(e.Current) && !e.MoveNext()) running.Remove(e);
            }
            GUI.screen.Clear();
            GUI.skin = null;
            foreach (MonoBehaviour c in components) Call(c, "OnGUI");
            string shown = string.Join(" | ", GUI.screen);
            if (shown != lastScreen) Console.WriteLine(shown);
            lastScreen = shown;
            // Time advances by a fixed 0.1 each frame, not by real elapsed time as Unity's clock
            // does.
            time += 0.1f;
            return waiting.Length > 0 || running.Count > 0;
        }

        internal static void Start(IEnumerator routine)
        {
            if (routine.MoveNext()) running.Add(routine);
        }

        static bool Ready(object wait)
        {
            if (wait is WWW w) return w.task.Wait(20);
            if (wait is WaitForSeconds s) return time >= s.until;
            return true;
        }

        static List<MonoBehaviour> Components()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray()) all.AddRange(go.components);
            return all;
        }

        static object Call(MonoBehaviour c, string name)
        {
            MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return m == null ? null : m.Invoke(c, null);
        }
    }

    public class MonoBehaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Start(routine);
        }

        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class GameObject
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public bool active = true;

        public GameObject()
        {
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T c = new T();
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            foreach (MonoBehaviour c in components) if (c is T t) return t;
            return null;
        }

        /// <summary>
        /// This only records the flag; Frame still calls Start, Update and OnGUI on the object's
        /// components, whereas Unity stops calling them on an inactive object.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Engine.time + seconds;
        }
    }

    public class AsyncOperation
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            MonoBehaviour.print(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string sceneAsked;

        /// <summary>
        /// This only records the name, and the current scene keeps running; Unity replaces the
        /// loaded scene and destroys its objects.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            sceneAsked = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }
}
