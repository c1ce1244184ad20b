// Stand-in for the Unity engine, which is not rebuilt: the frame loop, level loads, input, time and logs.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host's side, which Unity's player does itself: the scene builders by index, the frame call
    /// with the buttons held in it, and an empty world for each run.
    /// </summary>
    public static class Engine
    {
        public static System.Action[] scenes = new System.Action[0];
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static int levelToLoad = -1;

        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                Remove(obj);
            }
            destroys.Clear();
            coroutines.Clear();
            frame = 0;
            levelToLoad = -1;
            quit = false;
            Input.Hold();                                   // Nothing held now or in the frame before
            Input.Hold();
        }

        public static void Load(int level)
        {
            Application.LoadLevel(level);
            EndOfFrame();
        }

        /// <summary>
        /// A template object, which takes no part in frames until it is instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name) { prefab = true };
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// One frame; a button name with a leading '-' is held at -1 on its axis.
        /// </summary>
        public static void Frame(params string[] buttons)
        {
            Input.Hold(buttons);
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    // This loop adds only velocity times the fixed step, before Update runs. It
                    // resolves no collisions, which Unity's 2D physics would do.
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.started && Runs(behaviour))
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.Alive || coroutine.Due && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            EndOfFrame();
            frame++;
        }

        static bool Runs(Behaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // Enabled components of active objects.
        internal static List<T> Live<T>() where T : Component
        {
            List<T> live = new List<T>();
            foreach (GameObject obj in objects)
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (component is T match && (!(component is Behaviour behaviour) || behaviour.enabled))
                        {
                            live.Add(match);
                        }
                    }
                }
            }
            return live;
        }

        static void EndOfFrame()
        {
            while (destroys.Count > 0 || levelToLoad >= 0)
            {
                foreach (Object obj in destroys.ToArray())
                {
                    Remove(obj);
                }
                destroys.Clear();
                if (levelToLoad >= 0)
                {
                    int level = levelToLoad;
                    levelToLoad = -1;
                    foreach (GameObject obj in objects.ToArray())
                    {
                        if (!obj.kept && !obj.transform.parent)
                        {
                            Remove(obj);
                        }
                    }
                    Application.loadedLevel = level;
                    scenes[level]();
                }
            }
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(part => part.destroyed = true);
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                gameObject.transform.parent = null;
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// At the end of the frame every object not kept by DontDestroyOnLoad goes and the level is built.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Debug.Log("LoadLevel " + index);
            Engine.levelToLoad = index;
        }

        public static void Quit()
        {
            Debug.Log("Quit");
            Engine.quit = true;
        }
    }

    public static class Input
    {
        static Dictionary<string, float> held = new Dictionary<string, float>();
        static Dictionary<string, float> before = held;

        internal static void Hold(params string[] buttons)
        {
            before = held;
            held = new Dictionary<string, float>();
            foreach (string button in buttons)
            {
                held[button.TrimStart('-')] = button.StartsWith("-") ? -1 : 1;
            }
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.ContainsKey(buttonName) && !before.ContainsKey(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !held.ContainsKey(buttonName) && before.ContainsKey(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            // Returns exactly -1, 0 or 1 from the buttons held this frame, with no smoothing.
            // Unity's GetAxis eases keyboard axes in over several frames and fails for an axis
            // that is not set up in the input settings.
            return held.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    /// <summary>
    /// A fixed step and a simulated clock, so a run repeats exactly.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return 1.0f / 60; } }
        /// <summary>
        /// Grows only as frames run and starts again at 0 after Reset. Unity's realtimeSinceStartup
        /// follows the wall clock and also advances between frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return Engine.frame * deltaTime; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void Break()
        {
            System.Console.WriteLine("Debug.Break: the game would pause here");
        }
    }
}
