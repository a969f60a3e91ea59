// Stand-in for the Unity engine (not the engine): input, saved preferences, time, sound, resources,
// rendering and collider placeholders, holding only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The host sets what a player touches and presses.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static List<KeyCode> keys_up = new List<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyUp(KeyCode key) { return keys_up.Contains(key); }
    }

    // Kept in a file, so that progress survives a restart as on a phone.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();

                    foreach (string[] line in (File.Exists(path) ? File.ReadAllLines(path) : new string[0]).Select(l => l.Split('\t')))
                    {
                        values[line[0]] = line[1] == "int" ? int.Parse(line[2]) : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
                    }
                }

                return values;
            }
        }

        public static int GetInt(string key, int default_value = 0) { return Values.TryGetValue(key, out object value) && value is int i ? i : default_value; }
        public static float GetFloat(string key, float default_value = 0) { return Values.TryGetValue(key, out object value) && value is float f ? f : default_value; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void DeleteAll() { values = new Dictionary<string, object>(); }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void Quit() { Host_Loop.quit = true; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// A fixed width, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width = 1280;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float timeScale = 1.0f;
        /// <summary>
        /// Every frame counts as frame_time times timeScale, unlike Unity, which measures the real
        /// frame.
        /// </summary>
        public static float deltaTime { get { return Host_Loop.frame_time * timeScale; } }
    }

    public static class AudioListener
    {
        public static float volume = 1.0f;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true for good; in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        public string last_trigger;

        public void SetTrigger(string name) { last_trigger = name; }
    }

    // Each load makes a fresh object through the factory that the host registers.
    public static class Resources
    {
        public static Func<string, Object> factory;

        public static Object Load(string path) { return factory(path); }
        public static T Load<T>(string path) where T : Object { return factory(path) as T; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public void SetColor(string name, Color value) { color = value; }
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The length is ignored, since coroutines here run through at once.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menu_name) { }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    // After the frame, the scene that the host builds for that index replaces the loaded one.
    public static class SceneManager
    {
        public static void LoadScene(int index) { Host_Loop.pending_scene = index; }
    }
}
