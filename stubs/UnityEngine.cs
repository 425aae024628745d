// Stands in for the Unity engine so that this project's scripts build and run without it: objects,
// components and their messages, transforms, time, input, rendering data (textures, meshes,
// materials), audio and particles as plain records. It is a plain stand-in, not Unity: nothing is
// drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the whole scene in static lists on Engine. Each GameObject joins Engine.objects when
    /// it is made, and Destroy only queues the object on Engine.destroyQueue. Coroutines that yield
    /// wait in Engine.coroutines. Attaching a MonoBehaviour to an active object, or activating an
    /// inactive one, calls Engine.Awaken. FindObjectsOfType, GameObject.Find and Camera.main all
    /// read the same object list.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>As in Unity, the object goes at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) { Engine.destroyQueue.Add(obj); }
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component
            => Engine.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        // A destroyed object equals null, as in Unity; EventBus relies on Equals(null).
        public override bool Equals(object other) => other is null ? destroyed : ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : a.Equals(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A RectTransform among the types takes the place of the Transform, as in Unity.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) { Attach((Component)Activator.CreateInstance(type)); }
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) { Engine.Awaken(this); }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour && activeInHierarchy) { Engine.Awaken(this); }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) { return default; }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) { break; }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield now; the frame step resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) { Engine.coroutines.Add(coroutine); }
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool Due => !(routine.Current is WaitForSeconds wait) || Time.time >= wait.until;
    }

    /// <summary>Waits on scaled time, so it stands still while Time.timeScale is 0.</summary>
    public class WaitForSeconds
    {
        internal float until;
        /// <summary>
        /// The end time is fixed when the object is made, not when a coroutine yields it, so an
        /// instance that is kept and yielded again no longer waits; in Unity each yield of it waits
        /// the full time.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the local position, rotation and scale (SetParent(p, false)).</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position), scale = parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Read-only in this stub; Unity also lets a script set localEulerAngles.
        /// </summary>
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RectTransform : Transform { }

    // Attributes read by Unity's editor and serializer; here they only mark the scripts.
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

    public static class Time
    {
        /// <summary>Scaled seconds since the game started.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, LeftShift = 304, Mouse0 = 323
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        public static Vector2 mouseScrollDelta { get; private set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static float GetAxis(string axisName) => axisName switch
        {
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not set up."),
        };

        /// <summary>For the host: what the player holds, and how far the mouse moves, in each coming frame.</summary>
        public static void Set(IEnumerable<KeyCode> keys, float mouseXDelta = 0, float mouseYDelta = 0, float scroll = 0)
        {
            held = new HashSet<KeyCode>(keys);
            mouseX = mouseXDelta;
            mouseY = mouseYDelta;
            mouseScrollDelta = new Vector2(0, scroll);
        }

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(held.Except(heldBefore));
            up = new HashSet<KeyCode>(heldBefore.Except(held));
            heldBefore = new HashSet<KeyCode>(held);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        /// <summary>Draws in the editor's scene view only; there is none here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>For the host: set once Quit was called.</summary>
        public static bool quitRequested { get; internal set; }
        public static void Quit() => quitRequested = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public class Camera : Component
    {
        public Color backgroundColor = new Color(0, 0, 0);
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class Canvas : Component { }

    public enum TextureFormat { RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public TextureFormat format { get; }

        /// <summary>
        /// mipCount and linear are ignored here and every pixel starts as Color (0, 0, 0, 0); Unity
        /// builds that many mip levels and treats the data as linear when linear is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, int mipCount, bool linear)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        /// <summary>Row by row from the bottom left, as in Unity.</summary>
        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) { throw new ArgumentException("SetPixels: the array holds " + colors.Length + " pixels, the texture " + pixels.Length); }
            colors.CopyTo(pixels, 0);
        }

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + "+" + blockWidth + ", " + y + "+" + blockHeight + ")");
            }
            for (int row = 0; row < blockHeight; row++)
            {
                for (int col = 0; col < blockWidth; col++) { pixels[(y + row) * width + x + col] = colors[row * blockWidth + col]; }
            }
        }

        /// <summary>Unity uploads the pixels to the GPU here; the stand-in has no GPU.</summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        /// <summary>
        /// Copies only the name and mainTexture; Unity's copy also takes the shader and every other
        /// property of the source.
        /// </summary>
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        public Material sharedMaterial { get => shared; set => shared = value; }

        /// <summary>The first read makes a copy for this object alone, which becomes its sharedMaterial.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Gradient { }

    /// <summary>Keeps the colour and counts the particles emitted; none are simulated or drawn.</summary>
    public class ParticleSystem : Component
    {
        public Color startColor;
        public int emitted { get; private set; }
        public void Emit(int count) => emitted += count;
        public struct TrailModule { }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps whether it plays; one-shot clips write a line. No sound is made.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
            => Console.WriteLine("Sound: " + clip?.name + " at " + position + ", volume " + volume.ToString("0.0"));
    }
}
