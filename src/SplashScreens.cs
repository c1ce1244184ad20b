using UnityEngine;

/// <summary>
/// Holds splash screen objects with no behaviour of its own.
/// </summary>
public class SplashScreens : MonoBehaviour
{
    public GameObject[] splashScreens;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}
