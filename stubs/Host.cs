// Stand-in for Unity's player: what Unity does for a running game and nothing more. It keeps the
// open scene's objects, builds the scenes the host registers, runs frames (Start, Update, due
// Invokes and coroutines, then destruction and scene loads), and presses keys.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
            public int frame;
        }

        class SceneEntry
        {
            public string name;
            public int buildIndex;
            public System.Action build;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();
        static SceneEntry pendingScene;
        internal static string activeScene = "";
        internal static bool building;
        internal static double time;
        internal static int frameCount;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

        // The length of one frame in unscaled seconds.
        public static float frameLength = 0.02f;

        // Clears the open scene, the registered scenes and the engine's static state.
        public static void Reset()
        {
            objects.Clear();
            toDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = "";
            time = 0;
            frameCount = 0;
            keysDown.Clear();
            keysPressed.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            PlayerPrefs.prefs.Clear();
            Application.openedURL = null;
            Handheld.vibrations = 0;
            Advertisements.Advertisement.ad = new StandInAd();
            ChartboostSDK.Chartboost.ad = new StandInAd();
            GoogleMobileAds.Api.InterstitialAd.ad = new StandInAd();
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
        }

        public static void RegisterScene(string name, int buildIndex, System.Action build)
        {
            scenes.Add(new SceneEntry { name = name, buildIndex = buildIndex, build = build });
        }

        // Opens a registered scene now, as Unity does for the first scene: the old objects go, the
        // build sets every field, then the active objects get Awake and OnEnable.
        public static void Open(string name)
        {
            Load(name, -1);
            OpenPending();
        }

        // A prefab: an asset outside the scene, whose scripts wake only in its clones.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true);
        }

        static void OpenPending()
        {
            SceneEntry scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                go.Disable();
                go.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            activeScene = scene.name;
            building = true;
            try
            {
                scene.build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                go.Enable();
            }
        }

        internal static void Load(string name, int buildIndex)
        {
            pendingScene = scenes.Find(s => s.name == name || (name == null && s.buildIndex == buildIndex));
            if (pendingScene == null)
            {
                throw new System.ArgumentException("Scene '" + (name ?? buildIndex.ToString()) + "' is not registered with the host.");
            }
        }

        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - frameLength / 2; t += frameLength)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            // Every frame lasts exactly frameLength unscaled seconds, so deltaTime is constant
            // here, unlike Unity, where it is the measured length of the last frame times
            // timeScale.
            Time.deltaTime = frameLength * Time.timeScale;
            time += Time.deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        behaviours.Add(mb);
                    }
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && Runs(mb))
                {
                    Send(mb, "Update");
                }
            }

            foreach (AsyncOperation op in loads.ToArray())
            {
                op.Advance();
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                bool due = co.waitFor != null ? co.waitFor.isDone : co.resumeFrame < frameCount && co.resumeAt <= time;
                if (due && coroutines.Contains(co))
                {
                    Step(co);
                }
            }
            List<Invocation> dueInvokes = invokes.FindAll(i => i.due <= time && i.frame < frameCount);
            dueInvokes.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Invocation i in dueInvokes)
            {
                if (!invokes.Contains(i))
                {
                    continue;
                }
                if (i.repeat > 0)
                {
                    i.due += i.repeat;
                }
                else
                {
                    invokes.Remove(i);
                }
                // An Invoke whose method is missing throws here, unlike Unity, which logs an error
                // and goes on.
                Call(i.owner, FindMethod(i.owner.GetType(), i.method, 0) ?? throw new System.MissingMethodException(i.owner.GetType().Name, i.method), null);
            }

            foreach (GameObject go in toDestroy.ToArray())
            {
                go.Disable();
                go.destroyed = true;
                objects.Remove(go);
                invokes.RemoveAll(i => i.owner.gameObject == go);
                coroutines.RemoveAll(co => co.owner.gameObject == go);
            }
            toDestroy.Clear();

            if (pendingScene != null)
            {
                OpenPending();
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb.live && mb.enabled && !mb.gameObject.destroyed;
        }

        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.resumeAt = 0;
            co.resumeFrame = frameCount;
            if (!co.routine.MoveNext())
            {
                coroutines.Remove(co);
                return;
            }
            if (co.routine.Current is WaitForSeconds wait)
            {
                co.resumeAt = time + wait.seconds;
            }
            co.waitFor = co.routine.Current as AsyncOperation;
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)", true) { tag = original.tag };
            copy.transform.position = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    copy.components.Add(c.CloneFor(copy));
                }
            }
            if (!original.activeSelf)
            {
                copy.SetActive(false);
            }
            copy.isAsset = false;
            objects.Add(copy);
            copy.Enable();
            return copy;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo method = FindMethod(mb.GetType(), message, 0);
            if (method != null)
            {
                Call(mb, method, null);
            }
        }

        internal static void Call(object target, MethodInfo method, object[] args)
        {
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // The method of that name, private ones and base classes' too, taking the given number
        // of arguments, or else any other count up to one.
        internal static MethodInfo FindMethod(System.Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found))
            {
                return found;
            }
            for (System.Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && count <= 1 && (found == null || count == argCount))
                    {
                        found = m;
                    }
                }
            }
            methods[(type, name, argCount)] = found;
            return found;
        }
    }
}
