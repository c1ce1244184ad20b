// Stand-in for the Unity engine, which is not rebuilt: sprites, renderers, the camera and sound, as far as src/ calls them.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16.0f / 9;

        public static Camera main { get { return Engine.Live<Camera>().Find(camera => true); } }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>
    /// Plays its clip from when its object is made.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get { return clip && Time.realtimeSinceStartup - gameObject.madeAt < clip.length; } }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound " + clip.name + " at " + position);
        }
    }
}
