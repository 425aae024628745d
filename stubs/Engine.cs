// Stands in for the Unity player so that this project's scripts run without it: it holds the running
// scene, loads scenes from builders that the host registers, and steps frames (Start, physics,
// Update, coroutines, LateUpdate, then destruction), calling each script's messages by name as Unity
// does. It is a plain stand-in, not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading, inFrame;
        static string pendingScene;

        /// <summary>The scene that runs.</summary>
        public static string sceneName { get; private set; }

        /// <summary>For the host: a builder that makes the named scene's objects, as its scene file would.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>For the host: sets a component's field by name, [SerializeField] private ones too, as loading a scene does.</summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            FieldInfo info = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new ArgumentException(component.GetType().Name + " has no field " + field);
            info.SetValue(component, value);
            return component;
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); }
            if (inFrame) { pendingScene = name; return; }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) { DestroyNow(g); }
            coroutines.Clear();
            destroyQueue.Clear();
            Physics.Clear();
            sceneName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject g in objects.ToList()) { Awaken(g); }
        }

        /// <summary>For the host: one frame of dt seconds, scaled by Time.timeScale.</summary>
        public static void Step(float dt)
        {
            inFrame = true;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour b in Active().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.deltaTime > 0) { Physics.Step(Time.deltaTime); }
            SendToStarted("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) { coroutines.Remove(c); }
                else if (Runs(c.owner) && c.Due && !c.routine.MoveNext()) { coroutines.Remove(c); }
            }
            SendToStarted("LateUpdate");
            foreach (Object o in destroyQueue.ToList()) { DestroyNow(o); }
            destroyQueue.Clear();
            inFrame = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>The message to each started behaviour, passing over one that an earlier call destroyed or deactivated.</summary>
        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour b in Active()) { if (b.started && Runs(b)) { Send(b, message); } }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Active() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake for each behaviour of the object and its children that is active and not yet awake.</summary>
        internal static void Awaken(GameObject g)
        {
            if (loading || !g.activeInHierarchy) { return; }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) { Awaken(child.gameObject); }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) { return; }
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) { DestroyNow(child.gameObject); }
                foreach (Component c in g.components.ToList()) { DestroyNow(c); }
                g.transform.parent = null;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awoken) { Send(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Calls the named message on each behaviour of the object that has it, private ones too.</summary>
        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) { if (Runs(b)) { Send(b, message, args); } }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ends the running scene and opens the named one; inside a frame, at that frame's end.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
