/*
 * Wraps an object horizontally across an orthographic camera's view: once it is more than one unit
 * past one edge, it is placed on the opposite edge.
 */
using UnityEngine;

public class ScreenWrap : MonoBehaviour
{
    private float leftBound;
    private float rightBound;

    public AudioClip wrapSound;

    public float width = 1.0f;

    // Use this for initialization
    void Start()
    {
        // Half the view width is orthographicSize times aspect: size 5, aspect 16:9 and the camera
        // at x 0 give bounds near -8.89 and 8.89.
        leftBound = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;
        rightBound = Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x + 1.0f < leftBound)
        {
            Debug.Log("Went over left edge");
            // Landing on the far bound sits inside its one-unit margin, so the object is not sent
            // straight back.
            transform.position = new Vector2(rightBound, transform.position.y);
        }

        else if (transform.position.x - 1.0f > rightBound)
        {
            Debug.Log("Went over right edge");
            transform.position = new Vector2(leftBound, transform.position.y);
        }

    }

    void OnBecameInvisibile()
    {
        float width = Camera.main.orthographicSize * 2.0f * Camera.main.aspect;
        Debug.Log("Camera width: " + width);

        transform.position = new Vector3(transform.position.x - width, transform.position.y);

        if (wrapSound)
        {
            AudioSource.PlayClipAtPoint(wrapSound, transform.position);
        }
    }
}
