// Stand-in for the Unity engine (not the engine): objects, components, transforms and the frame loop
// that the host in example/ drives, holding only the members that the game's scripts call.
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

        public static T Instantiate<T>(T original) where T : Object
        {
            // Returns the original itself rather than a copy, unlike Unity, which clones it. It
            // also sends Awake to every script not yet awoken.
            Host_Loop.Awake_All();
            return original;
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives non-UI objects a plain
            // Transform.
            AddComponent<RectTransform>();
            Host_Loop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not sent here, unlike Unity, which sends it during AddComponent on an
            // active object; this stub waits for the next Awake_All.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Host_Loop.objects.FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host_Loop.objects.FirstOrDefault(obj => obj.tag == tag && obj.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine through at once: waits take no time here.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Children do not move with their parent here, unlike Unity; position is only a stored
        /// value.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, anchoredPosition;
    }

    // The stand-in's own loop (no Unity name): the host builds scene N, then runs frames.
    public static class Host_Loop
    {
        public static Action<int> build_scene;
        public static int scene_index;
        public static bool quit;
        public const float frame_time = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int pending_scene = -1;
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        public static void Load_Scene(int index)
        {
            objects = new List<GameObject>();
            touching.Clear();
            pending_scene = -1;
            scene_index = index;
            build_scene(index);
            Awake_All();
            Start_All();
        }

        internal static void Awake_All()
        {
            foreach (Component component in Scripts(false).Where(c => !c.awoken))
            {
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        // Start each before its first Update
        static void Start_All()
        {
            foreach (Behaviour behaviour in Scripts(true).Where(c => !c.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        public static void Frame()
        {
            Start_All();
            // Contacts come after Update here, unlike Unity, where physics messages run before
            // Update. OnGUI is sent once, where Unity may send it several times a frame.
            foreach (Behaviour behaviour in Scripts(true)) Send(behaviour, "Update");
            Contacts();
            foreach (Behaviour behaviour in Scripts(true)) Send(behaviour, "LateUpdate");
            foreach (Behaviour behaviour in Scripts(true)) Send(behaviour, "OnGUI");

            if (pending_scene != -1)
            {
                Load_Scene(pending_scene);
            }
        }

        // The scripts of the loaded scene; running: those on active objects and enabled
        public static List<Behaviour> Scripts(bool running)
        {
            return objects.Where(obj => !running || obj.activeInHierarchy).SelectMany(obj => obj.components).OfType<MonoBehaviour>()
                .Where(c => !running || c.enabled).Cast<Behaviour>().ToList();
        }

        // Spheres that overlap: OnTriggerStay / OnTriggerExit where one is a trigger, else OnCollisionEnter once.
        static void Contacts()
        {
            List<SphereCollider> colliders = objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components).OfType<SphereCollider>().ToList();

            for (int i = 0; i < colliders.Count; i++)
            {
                for (int k = i + 1; k < colliders.Count; k++)
                {
                    SphereCollider a = colliders[i], b = colliders[k];
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;

                    if (overlap && trigger)
                    {
                        Send_Both(a, b, "OnTriggerStay", x => x);
                    }
                    else if (overlap && !touching.Contains((a, b)))
                    {
                        Send_Both(a, b, "OnCollisionEnter", x => new Collision(x));
                    }
                    else if (!overlap && trigger && touching.Contains((a, b)))
                    {
                        Send_Both(a, b, "OnTriggerExit", x => x);
                    }

                    if (overlap) touching.Add((a, b)); else touching.Remove((a, b));
                }
            }
        }

        static void Send_Both(SphereCollider a, SphereCollider b, string message, Func<SphereCollider, object> argument)
        {
            foreach (Component component in a.gameObject.components.ToList()) Send(component, message, argument(b));
            foreach (Component component in b.gameObject.components.ToList()) Send(component, message, argument(a));
        }

        // Messages are found by name, private ones too; an exception is logged and the loop goes on, as in Unity.
        static void Send(Component component, string message, params object[] arguments)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException error)
            {
                Console.Error.WriteLine(error.InnerException);
            }
        }
    }
}
