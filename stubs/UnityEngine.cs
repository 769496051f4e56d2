// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members the
// game's scripts call and enough of its frame loop to run them. There is no physics and no
// rendering; a host builds the scene in code and steps the frames (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Done at the end of the frame in which t seconds have passed.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.destroys.Add(new Engine.Due(obj, Engine.clock + t));
        }

        /// <summary>
        /// Copies the object of original, its children and components with their field values,
        /// active, at the given place.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy is always made active and keeps the original's name, unlike Unity, which
            // gives the clone the original's active state and adds "(Clone)" to its name.
            copy.SetActive(true);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        bool self = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return self; } }

        public bool activeInHierarchy
        {
            get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy)
                Activate(value);
        }

        void Activate(bool on)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
            {
                if (on)
                    b.Wake();
                else if (b.enabled && b.awoken)
                    Engine.Send(b, "OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.self)
                    child.gameObject.Activate(on);
        }

        /// <summary>
        /// Also adds the components that T's RequireComponent attributes name.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is Behaviour)
                ((Behaviour)c).Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        internal IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return (T[])(object)GetComponentsInChildren(typeof(T));
        }

        /// <summary>
        /// The components of this object and its descendants that are active, in an array of type.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            Collect(type, found);
            Component[] result = (Component[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        void Collect(Type type, List<Component> found)
        {
            if (!activeInHierarchy)
                return;
            found.AddRange(components.Where(type.IsInstanceOfType));
            foreach (Transform child in transform.children)
                child.gameObject.Collect(type, found);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, self = false };
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                if (k is Behaviour)
                    ((Behaviour)k).awoken = ((Behaviour)k).started = false;
                if (k is Transform)
                {
                    copy.transform = (Transform)k;
                    copy.transform.Reset();
                }
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.Copy();
                childCopy.self = child.gameObject.self;
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy to the object's scripts, unlike Unity, which
        /// calls both.
        /// </summary>
        internal void Kill()
        {
            destroyed = true;
            transform.parent = null;
            Engine.objects.Remove(this);
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return gameObject.GetComponentsInChildren(type);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // When no script has the method nothing happens, unlike Unity's default, which logs an
            // error; the message also reaches an inactive object, which Unity skips.
            foreach (MonoBehaviour b in gameObject.Behaviours().ToArray())
                Engine.Send(b, methodName, value);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                if (awoken && gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (on)
                Engine.Send(this, "OnEnable");
        }

        internal bool live
        {
            get { return on && !destroyed && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Due(this, Engine.clock + time) { method = methodName });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(d => d.target == this && d.method == methodName);
        }

        /// <summary>
        /// Runs the routine to its first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // A routine started before a frame's routine pass, as from Start or Update, that
            // yields anything but WaitForSeconds is resumed again in that same frame, where Unity
            // waits for the next one; it also keeps running while its object is inactive, where
            // Unity stops it.
            Engine.Resume(new Engine.Due(this, 0) { routine = routine });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The engine's frame loop, for the host that plays the engine's part.
    /// </summary>
    public static class Engine
    {
        internal class Due
        {
            public Object target;
            public double time;
            public string method;
            public IEnumerator routine;

            public Due(Object target, double time)
            {
                this.target = target;
                this.time = time;
            }
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Due> invokes = new List<Due>(), routines = new List<Due>(), destroys = new List<Due>();
        internal static double clock;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        internal static bool loadPending;

        /// <summary>
        /// Builds scene 0; Application.LoadLevel runs it after destroying every object.
        /// </summary>
        public static Action sceneBuilder;

        /// <summary>
        /// Set when Application.Quit was called.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// The key is down in the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            keys = pressed;
            pressed = new HashSet<KeyCode>();

            foreach (MonoBehaviour b in Live())
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Each("Update");
            foreach (Due d in Take(invokes))
                Send(d.target, d.method);
            foreach (Due d in Take(routines))
                Resume(d);
            GUI.draws.Clear();
            Each("OnGUI");
            foreach (Due d in Take(destroys))
            {
                if (d.target is GameObject)
                    ((GameObject)d.target).Kill();
                else
                    d.target.destroyed = true;
            }
            if (loadPending)
            {
                loadPending = false;
                foreach (GameObject go in objects.ToArray())
                    go.Kill();
                invokes.Clear();
                routines.Clear();
                destroys.Clear();
                sceneBuilder();
            }
            keys.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(go => go.Behaviours()).Where(b => b.live).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.live && b.started)
                    Send(b, message);
        }

        /// <summary>
        /// Removes and returns the entries that are due and whose target is not destroyed.
        /// </summary>
        static List<Due> Take(List<Due> list)
        {
            List<Due> due = list.Where(d => d.time <= clock + 1e-6).ToList();
            list.RemoveAll(due.Contains);
            return due.Where(d => !d.target.destroyed).ToList();
        }

        internal static void Resume(Due d)
        {
            if (!d.routine.MoveNext())
                return;
            WaitForSeconds wait = d.routine.Current as WaitForSeconds;
            d.time = clock + (wait != null ? wait.seconds : 0);
            routines.Add(d);
        }

        /// <summary>
        /// Calls the method of that name, public or not, the way the engine sends its messages;
        /// nothing happens when the target has none.
        /// </summary>
        public static void Send(object target, string methodName, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    m.Invoke(target, args);
                    return;
                }
            }
        }
    }
}
