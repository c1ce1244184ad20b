// Stand-in for the Unity engine, which is not rebuilt: components, scripts and coroutines, as far as src/ calls them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        // Calls one of the engine's messages (Awake, Start, Update, ...) when this component has it.
        internal bool Call(string method, object value = null)
        {
            MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null)
            {
                return false;
            }
            object[] arguments = found.GetParameters().Length == 0 ? null : new[] { value };
            found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    if (gameObject.activeInHierarchy)
                    {
                        Call(value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        internal void Wake()
        {
            Call("Awake");
            if (isEnabled)
            {
                Call("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield at once; the frames go on with it while this object is active.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        int resumeFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Alive { get { return owner && owner.gameObject.activeInHierarchy; } }
        internal bool Due { get { return Engine.frame >= resumeFrame && Time.realtimeSinceStartup >= resumeTime; } }

        // Runs to the next yield; false once the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            resumeFrame = Engine.frame + 1;
            // Any yielded value other than WaitForSeconds resumes on the next frame. Yielding a
            // nested Coroutine therefore does not wait for it to finish, as it would in Unity.
            // WaitForSeconds counts on the frame-based clock rather than on Unity's scaled time.
            resumeTime = routine.Current is WaitForSeconds wait ? Time.realtimeSinceStartup + wait.seconds : 0;
            return true;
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

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Its children move with it.
        /// </summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 moved = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += moved;
                }
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root { get { return parentTransform ? parentTransform.root : this; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Applies only this transform's own position and scale and ignores rotation and any
            // parent's scale. Unity's TransformPoint uses the full world rotation and scale.
            return new Vector3(worldPosition.x + point.x * localScale.x, worldPosition.y + point.y * localScale.y, worldPosition.z + point.z * localScale.z);
        }
    }
}
