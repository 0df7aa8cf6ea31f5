// Stand-in for Unity's built-in components and static services: camera, audio (plays nothing), rendering
// (draws nothing), physics (holds values, simulates nothing), Time, Input, PlayerPrefs (in memory), Debug, attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        // The first enabled camera whose object is tagged "MainCamera".
        public static Camera main
        {
            get { return Host.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }

    public class RenderTexture
    {
    }

    public class Sprite
    {
    }

    public class AudioClip
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        // No device here: plays nothing.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Vector2 mainTextureOffset;

        public void SetColor(string name, Color color) { colors[name] = color; }

        public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : default(Color); }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();

        /// <summary>
        /// Returns the shared material itself, so a change shows on every renderer that uses it;
        /// Unity's material gives each renderer its own copy on first access.
        /// </summary>
        public Material material { get { return sharedMaterial; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;

        public void Sleep() { velocity = Vector3.zero; }
    }

    public class ConstantForce : Behaviour
    {
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class FixedJoint : Joint
    {
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public static class Physics
    {
        // No physics world here: nothing is ever hit.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get { return (float)Host.time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // True in the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void Press(KeyCode key) { pressed.Add(key); }

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame() { down.Clear(); }
    }

    public static class Handheld
    {
        // No device here.
        public static void Vibrate() { }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer until the host sets it; Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }

        public static void SetString(string key, string value) { prefs[key] = value; }

        public static void Save() { }

        public static void DeleteAll() { prefs.Clear(); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
