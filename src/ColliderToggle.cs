using UnityEngine;

/// <summary>
/// Turns its colliders on only while the last platform state matches type, and replays that state
/// when re-enabled.
/// </summary>
public class ColliderToggle : MonoBehaviour                                      // Class to handle so disabling of colliders, and safe recording to enable/disable colliders if they are holded when the enabling/disabling action 
{
    public FadingSprites.PlatformType type;                                      // Sprite it corrosponds to
    public bool freezeRigidbody2D;                                              // Should we freeze the rigidbody2D too?

    /// <summary>
    /// count means no shift has been seen yet, so OnEnable turns colliders off until the first
    /// shift.
    /// </summary>
    FadingSprites.PlatformType last = FadingSprites.PlatformType.count;         // Have to save the state

    // Use this for initialization
    void Start()
    {
        FadingPlatformMgr.platformStateEvent += OnShift;                        // Register to event
    }

    void OnEnable()
    {
        // Child colliders are included.
        foreach (Collider2D col in GetComponentsInChildren<Collider2D>())       // Match immediately on enabling if the state corrosponds to the last shift-event
        {
            col.enabled = last == type;
        }

        if (freezeRigidbody2D)
        {
            // Kinematic while off, so a frozen object neither falls nor is pushed.
            rigidbody2D.isKinematic = last != type;
        }
    }

    void OnShift(FadingSprites.PlatformType shift)                              // Platform has changed states
    {
        if (shift == last)                                                      // Cancel same state repeats
            return;

        // Saved before the enabled check so a disabled component still records the state for
        // OnEnable.
        last = shift;                                                           // Save state

        if (!enabled)                                                           // Don't change colliders if not enabled....
            return;

        foreach (Collider2D col in GetComponentsInChildren<Collider2D>()) // Enable colliders of the sprite if they aren't there 
        {
            col.enabled = shift == type;
        }

        if (freezeRigidbody2D)
        {
            rigidbody2D.isKinematic = shift != type;
        }
    }

}
