// Stand-in for the Unity engine, which is not rebuilt: the base of every engine object, as far as src/ calls it.
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null and is false, as in Unity.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Copies a template object with its components' fields and its children into the scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return copy;
        }

        /// <summary>
        /// Carried out at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.destroys.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }
}
