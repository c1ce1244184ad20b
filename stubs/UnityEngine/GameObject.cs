// Stand-in for the Unity engine, which is not rebuilt: scene objects and their components, as far as src/ calls them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly float madeAt = Time.realtimeSinceStartup;
        internal bool kept;
        internal bool prefab;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only sets the flag. Unity's SetActive also calls OnEnable or OnDisable on the
            // object's enabled scripts when its active state in the hierarchy changes.
            activeSelf = value;
        }

        /// <summary>
        /// Oldest live active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(obj => obj.name == name && obj.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        public Component AddComponent(string className)
        {
            return Add((Component)System.Activator.CreateInstance(typeof(GameObject).Assembly.GetType("UnityEngine." + className)));
        }

        // Awake, then OnEnable, run at once for a component added at run time; a template's wait for its copies.
        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!prefab && component is Behaviour behaviour)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(component => component is T) as T;
        }

        /// <summary>
        /// This object's components and those of its active children; none while this object is inactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(found);
            }
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Collect(found);
                }
            }
        }

        /// <summary>
        /// Calls the named method, private too, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= component.Call(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                // Unity reports a missing receiver as an error. Here it is a plain line on
                // standard output and the run goes on.
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent ? name : name + "(Clone)") { layer = layer, tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    Component part = (Component)component.Copy();
                    part.gameObject = copy;
                    copy.components.Add(part);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }

        internal void Wake()
        {
            foreach (Component component in components.ToArray())
            {
                (component as Behaviour)?.Wake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }
    }
}
