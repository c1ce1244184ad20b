using UnityEngine;

public class AudioController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A one-shot sound object that removes itself once its AudioSource stops.
        if (!audio.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
