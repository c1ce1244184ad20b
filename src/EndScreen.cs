using UnityEngine;

/// <summary>
/// Returns to the Start state when Jump is released.
/// </summary>
public class EndScreen : MonoBehaviour
{
    public Main main;
    // Use this for initialization
    void Start()
    {
        main = GameObject.Find("Main").GetComponent<Main>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Jump"))
        {
            main.ChangeState(States.Start);
        }
    }
}
