// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// only the members this project calls. Host.cs runs their messages (Awake, OnEnable, Start,
// Update, OnDisable), Invoke and coroutines the way Unity's player does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDead()
        {
            return destroyed;
        }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDead();
            bool bNull = b is null || b.IsDead();
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            // Plain reference equality in this stub, unlike Unity, whose Equals also counts a
            // destroyed object as equal to null.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; a component fails the cast, where Unity copies
            // its whole object and returns the copied component.
            return (T)(Object)Host.Clone((GameObject)(Object)original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Host.Clone((GameObject)(Object)original, position, rotation);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a whole GameObject can be destroyed here; a component fails the cast, where
            // Unity removes just that component.
            Host.toDestroy.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // Active objects only.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeSelf || go.destroyed)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;

        public bool activeSelf { get; private set; } = true;

        // A new object joins the open scene; while Host builds a scene its messages wait for the
        // build to end.
        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = (Transform)AddComponent(typeof(Transform));
            if (!asset)
            {
                Host.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            Component c = (Component)System.Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (IsLive() && c is MonoBehaviour mb)
            {
                mb.Enable();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        internal bool IsLive()
        {
            return activeSelf && !isAsset && !destroyed && !Host.building;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            if (!value)
            {
                Disable();
            }
            activeSelf = value;
            if (value)
            {
                Enable();
            }
        }

        internal void Enable()
        {
            if (!IsLive())
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Enable();
                }
            }
        }

        internal void Disable()
        {
            if (!IsLive())
            {
                return;
            }
            Host.coroutines.RemoveAll(co => co.owner.gameObject == this);
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.live)
                {
                    mb.live = false;
                    if (mb.enabled)
                    {
                        Host.Send(mb, "OnDisable");
                    }
                }
            }
        }

        // Calls the named method, private ones too, on every script of this object; the host
        // delivers contacts and clicks this way.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                System.Reflection.MethodInfo method = Host.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
                    Host.Call(c, method, args);
                    received = true;
                }
            }
            if (!received)
            {
                // With no receiver this stub throws, where Unity by default only logs an error.
                throw new System.MissingMethodException(name, methodName);
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Host.objects.FindAll(go => go.activeSelf && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }

        internal override bool IsDead()
        {
            return gameObject.destroyed;
        }

        internal virtual Component CloneFor(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this sends neither OnEnable nor OnDisable in this stub, unlike Unity, which
        /// sends them on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal AsyncOperation waitFor;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        internal void Enable()
        {
            if (live)
            {
                return;
            }
            live = true;
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (enabled)
            {
                Host.Send(this, "OnEnable");
            }
        }

        internal override Component CloneFor(GameObject go)
        {
            MonoBehaviour mb = (MonoBehaviour)base.CloneFor(go);
            mb.awoken = false;
            mb.started = false;
            mb.live = false;
            return mb;
        }

        // Due in scaled time; a zero delay runs on a later frame. It goes on while the object is
        // inactive.
        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.time + time, repeat = repeatRate, frame = Host.frameCount });
        }

        public void CancelInvoke()
        {
            Host.invokes.RemoveAll(i => i.owner == (object)this);
        }

        // Runs to its first yield now, then on from Host's frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            // There is no activity check here, where Unity refuses to start a coroutine on an
            // inactive object and logs an error.
            Host.Step(co);
            return co;
        }
    }
}
