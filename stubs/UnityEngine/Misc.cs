/*
 * Stand-in for the rest of the Unity 3 API the game calls: Time, Input, Screen, Application,
 * Resources, PlayerPrefs (in memory; the host loads and saves a file), Debug, Camera, AudioSource
 * (prints what it plays), Renderer, Material, GUIText, ParticleEmitter, TextAsset, Gizmos (draws
 * nothing) and WaitForSeconds.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        private static bool down;
        private static bool held;
        private static bool up;
        private static KeyCode key;

        // For the host: the state of the touch during the next frame.
        public static void SetMouse(Vector3 position, bool isDown, bool isHeld, bool isUp)
        {
            mousePosition = position;
            down = isDown;
            held = isHeld;
            up = isUp;
        }

        public static void SetKeyDown(KeyCode code)
        {
            key = code;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
            key = KeyCode.None;
        }

        /// <summary>
        /// Only button 0 is ever reported here, and only from the state the host passed to
        /// SetMouse, whereas Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode code) { return key == code; }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }

    public static class Application
    {
        public static bool isEditor = false;
        public static bool quitRequested;

        /// <summary>
        /// Only prints the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }

        /// <summary>
        /// Only sets a flag for the host to read, where Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("application quits");
            quitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (Engine.prefabs.TryGetValue(path, out prefab))
            {
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        // For the host: one key a line, "key<TAB>i|s<TAB>value".
        public static void LoadFile(string file)
        {
            values.Clear();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t');
                    values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2]) : parts[2];
                }
            }
        }

        public static void SaveFile(string file)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value);
            }
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 10;

        /// <summary>
        /// Returns the Camera on the first active object that has one, where Unity returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Active())
                {
                    if (go.GetComponent<Camera>())
                    {
                        return go.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel
        {
            get { return 2 * orthographicSize / Screen.height; }
        }

        /// <summary>
        /// Ignores the camera's rotation and the orthographic flag, treating every camera as
        /// unrotated and orthographic, which Unity does not.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            p.z = 0;
            return new Ray(ScreenToWorldPoint(p), Vector3.forward);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float clipLength = 0.5f;
        private float endTime = -1;

        public bool isPlaying
        {
            get { return endTime < 0 ? false : loop || Time.time < endTime; }
        }

        public void Play()
        {
            Console.WriteLine("sound: " + name);
            endTime = Time.time + clipLength;
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Console.WriteLine("sound stops: " + name);
            }
            endTime = -1;
        }
    }

    public class Material
    {
        public Color color = Color.white;

        /// <summary>
        /// The property name is ignored and any call sets the main color, unlike Unity, which sets
        /// only the named shader property.
        /// </summary>
        public void SetColor(string propertyName, Color value)
        {
            color = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override void Cloned()
        {
            material = new Material { color = material.color };
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Material material = new Material();
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
