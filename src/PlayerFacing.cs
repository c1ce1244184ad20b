using UnityEngine;

/// <summary>
/// Tracks which way the player faces from horizontal velocity, mirrors the sprite and drives the
/// platform fade.
/// </summary>
public class PlayerFacing : MonoBehaviour                               // Class to handle player facing left/right and associated calls
{
    // The facing of the player
    public enum Facing
    {
        /// <summary>
        /// Values double as signs: PickupObject multiplies throw force by them.
        /// </summary>
        Left = -1,
        Right = 1
    }

    // The delegate type
    public delegate void PlayerFacingListener(float direction);         

    // Our event
    private event PlayerFacingListener _playerFacingEvent;               // Local use just in case we need it
    public static event PlayerFacingListener playerFacingEvent;

    public Facing facing = Facing.Right;                                // Current player facing
    /// <summary>
    /// Horizontal speed at or below this keeps the current facing, so small drift does not flip the
    /// player.
    /// </summary>
    public float deadZone = 0.2f;                                       // Deadzone for flip
    public AudioClip flipSound;

    Vector3 startScale;

    int playerFacingCount = 0;                                          // Count of listeners

    // Use this for initialization
    void Start()
    {
        startScale = transform.localScale;                              // Get starting local scale

        if (facing == Facing.Right)
        {
            // The static event is raised without a null check, so this throws when no manager has
            // subscribed yet.
            playerFacingEvent(1); 
        }
    }


    // Update is called once per frame
    void Update()
    {
        Facing last = facing;

        // Runs every frame while moving right, so the event and SetPlatformsVisible fire
        // repeatedly, not only on a flip.
        if (rigidbody2D.velocity.x > deadZone)                          // Right flip test
        {
            facing = Facing.Right;                                      // Set facing
            transform.localScale = startScale;                          // Set scale

            playerFacingEvent(1);
            FadingPlatformMgr.SetPlatformsVisible(1);
        }

        else if (rigidbody2D.velocity.x < -1.0f * deadZone)             // Left flip test
        {
            facing = Facing.Left;                                      // Set facing
            transform.localScale = new Vector3(-1.0f * startScale.x, startScale.y, startScale.z); // Set scale


            playerFacingEvent(-1);
            FadingPlatformMgr.SetPlatformsVisible(-1);
        }

        if (facing != last)                                             // Flipped?
        {
            if (flipSound)
            {
                AudioSource.PlayClipAtPoint(flipSound, transform.position);
            }
        }
    }
}
