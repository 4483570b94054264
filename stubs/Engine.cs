// Stand-in for the rest of the UnityEngine namespace that this project calls: time, prefs, input,
// logging, random numbers, resources, the attributes, and the plain devices (audio, animator,
// renderer, rigidbody, vibration, URLs), which keep what they were asked where a caller can read
// it back and play, move or open nothing.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        // The frame's step times timeScale.
        public static float deltaTime { get; internal set; }
    }

    // Ints by key, in memory; an unset key reads 0.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return prefs.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }
    }

    public enum KeyCode
    {
        A,
        P,
        U,
        KeypadEnter
    }

    public static class Input
    {
        // True during the one frame after Host.PressKey.
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static event System.Action<string> logged;

        public static void Log(object message)
        {
            logged?.Invoke(message == null ? "Null" : message.ToString());
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The max is exclusive.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        // The max is inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)System.Math.Floor(f);
        }

        public static float Max(float a, float b)
        {
            return System.Math.Max(a, b);
        }

        public static float Round(float f)
        {
            return (float)System.Math.Round(f, System.MidpointRounding.ToEven);
        }
    }

    // Reads a prefab shipped as Resources/<path>.prefab beside the program: one line for each
    // script on it, by class name.
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!loaded.ContainsKey(path) && File.Exists(file))
            {
                GameObject prefab = Host.Prefab(path);
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.Trim().Length > 0)
                    {
                        prefab.AddComponent(FindType(line.Trim()));
                    }
                }
                loaded[path] = prefab;
            }
            return loaded.TryGetValue(path, out GameObject found) ? found : null;
        }

        static System.Type FindType(string name)
        {
            foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                System.Type type = assembly.GetType(name);
                if (type != null)
                {
                    return type;
                }
            }
            throw new System.TypeLoadException(name);
        }
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class Rigidbody : Component
    {
        // The sum of the forces asked for.
        public Vector3 force;
        bool sleeping;

        public void AddForce(Vector3 f)
        {
            force = force + f;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        public void Sleep()
        {
            sleeping = true;
        }

        public bool IsSleeping()
        {
            return sleeping;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        // Every clip asked to play, in order: Play adds clip, PlayOneShot the one it is given.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot);
        }

        internal override Component CloneFor(GameObject go)
        {
            AudioSource copy = (AudioSource)base.CloneFor(go);
            copy.played.Clear();
            return copy;
        }
    }

    public static class Application
    {
        public static string identifier = "com.example.game";
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A scene load under way: progress rises over frames and holds at 0.9 until the scene may
    // activate; then the scene loads at the end of that frame.
    public class AsyncOperation
    {
        internal string sceneName;
        internal int buildIndex;

        public float progress { get; private set; }

        public bool isDone { get; private set; }

        public bool allowSceneActivation { get; set; } = true;

        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = System.Math.Min(progress + 0.3f, 0.9f);
            }
            else if (allowSceneActivation)
            {
                Host.loads.Remove(this);
                Host.Load(sceneName, buildIndex);
                progress = 1;
                isDone = true;
            }
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : System.Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class TooltipAttribute : System.Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
