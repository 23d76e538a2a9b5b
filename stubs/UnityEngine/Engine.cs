// Stand-in of the Unity engine (UnityEngine): the frame loop, coroutines, level loading and the small
// static services (Time, Application, PlayerPrefs in memory, Screen, Debug). Engine is not Unity's: it
// is how the example and the tests drive the stand-in (step a frame, load a level, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static int levelAsked = -1;

        // The builders of the levels, by number: Application.LoadLevel runs one at the end of the frame.
        public static Dictionary<int, Action> Levels = new Dictionary<int, Action>();
        static int Frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            Physics.Reset();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            levelAsked = -1;
            Frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            RenderSettings.skybox = null;
        }

        // Takes an object and its children out of the scene: a prefab for Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        internal static List<GameObject> Active() { return objects.FindAll(g => g.activeInHierarchy); }

        public static void LoadLevel(int level)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.dontDestroy) Remove(go);
            Application.loadedLevel = level;
            Levels[level]();
        }

        public static void Step()
        {
            Frame++;
            // Each Step advances a fixed 0.02 seconds scaled by timeScale, unlike Unity, where
            // deltaTime is the measured frame time.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started) continue;
                b.started = true;
                MethodInfo start = Method(b, "Start", Type.EmptyTypes);
                if (start == null) continue;
                if (start.ReturnType == typeof(void)) Call(b, start);
                else StartCoroutine(b, (IEnumerator)Call(b, start));
            }
            Physics.Step();
            Send("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner) routines.Remove(r);
                else if (r.frame < Frame && Time.time >= r.until) Resume(r);
            }
            Send("LateUpdate");
            GUI.Begin();
            Send("OnGUI");
            GUI.End();
            Input.EndFrame();
            foreach (Object o in destroying.ToArray())
            {
                Component c = o as Component;
                if (c != null) c.gameObject.components.Remove(c);
                if (o is GameObject) Remove((GameObject)o);
                o.destroyed = true;
            }
            destroying.Clear();
            if (levelAsked >= 0) LoadLevel(levelAsked);
            levelAsked = -1;
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.SetParent(null);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        internal static void AskLevel(int level) { levelAsked = level; }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in Active())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) found.Add((MonoBehaviour)c);
            return found;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                MethodInfo m = Method(b, message, Type.EmptyTypes);
                if (b.started && m != null && b.enabled && b.gameObject.activeInHierarchy) Call(b, m);
            }
        }

        // OnTriggerEnter(Collider) or OnTriggerExit(Collider), to every script on one object.
        internal static void Send(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? Method(c, message, new Type[] { typeof(Collider) }) : null;
                if (m != null) Call(c, m, other);
            }
        }

        static MethodInfo Method(object o, string name, Type[] args)
        {
            string key = o.GetType().FullName + "." + name;
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
                messages[key] = m;
            }
            return m;
        }

        // An exception in a script is printed and the frame goes on, as in Unity.
        static object Call(object o, MethodInfo m, params object[] args)
        {
            try
            {
                return m.Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null) return;
            Routine r = new Routine();
            r.owner = owner;
            r.body = body;
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            r.frame = Frame;
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            WaitForSeconds wait = more ? r.body.Current as WaitForSeconds : null;
            r.until = wait == null ? 0 : Time.time + wait.seconds;
            if (!more) routines.Remove(r);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index) { Engine.AskLevel(index); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1024 by 768 screen, unlike Unity, which reports the real window or display size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, unlike Unity, which writes to its console and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are gone when the process ends or Engine.Reset
        /// runs, unlike Unity, which saves them to disk.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static int GetInt(string key) { return HasKey(key) && values[key] is int ? (int)values[key] : 0; }
        public static float GetFloat(string key) { return HasKey(key) && values[key] is float ? (float)values[key] : 0; }
        public static string GetString(string key) { return HasKey(key) && values[key] is string ? (string)values[key] : string.Empty; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
