using UnityEngine;
using System.Collections;

/// <summary>
/// Holds at most one object: pickup parents it to the player and strips its physics, dropping
/// restores them and throws it.
/// </summary>
public class PickupObject : MonoBehaviour                               // Class to handle pickup/drop of objects 
{
    public LayerMask interactsWithLayer;                                // What layers can be attached
    public GameObject attachmentPoint;                                  // Where it goes

    public int dropForceHorizontal = 100;                               // Drop forces
    public float dropForceHorizontalModifier = 1.0f;
    public int dropForceVertical = 100;
    public float dropForceVerticalModifier = 1.0f;

    public string dropButton;

    /// <summary>
    /// Used twice: as the pickup cooldown after a drop and as the delay before the dropped object
    /// returns to the Pickup layer.
    /// </summary>
    public float dropTimeoutSeconds = 1.0f;                             // Time to delay picking up an object you just dropped

    GameObject heldObject;                                              // The held object

    bool isPlayerInteractive = false;  // Can we pickup/use this thing                                

    PlayerFacing facing;

    float lastDropTime;

    public AudioClip throwSound;
    public AudioClip pickupSound;

    // Use this for initialization
    void Start()
    {
        facing = GetComponent<PlayerFacing>();                 // Get a reference to our facing object for possible facing influenced dropping

    }

    // Update is called once per frame
    void Update()
    {
        // Dropping
        if (Input.GetButtonUp(dropButton))
        {
            // Releasing the button with nothing held does nothing.
            if (heldObject)
            {
                // Heavily dependent on the final layer/physics setup of the level/editor
                heldObject.layer = LayerMask.NameToLayer("Noninteractive");                                         // Turn off interactions so we don't immediately pick up the thing we dropped
                // Re-adds the Rigidbody2D, which must exist before AddForce below.
                ToggleHeldObject(true);
                // The coroutine runs on this component, so disabling the holder stops it and the
                // object stays on Noninteractive.
                StartCoroutine(AddToLayerDelayed(heldObject, LayerMask.NameToLayer("Pickup"), dropTimeoutSeconds));     // Add back in pickup-ability over time

                // Drop with relative force
                float x = (int)(facing.facing) * dropForceHorizontal * dropForceHorizontalModifier;
                float y = dropForceVertical * dropForceVerticalModifier;
                // Facing is -1 or 1, so with defaults the throw is (-100, 100) facing left or
                // (100, 100) facing right.
                heldObject.rigidbody2D.AddForce(new Vector2(x, y));                                               // Throw object
                
                if (throwSound)
                {
                    AudioSource.PlayClipAtPoint(throwSound, transform.position);
                }

                lastDropTime = Time.realtimeSinceStartup;                                                        // Start the pickup cooldown

                // Cleared last because the lines above all act on heldObject.
                heldObject = null;                                                                                // Just... let it go!
            }
        }

    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit == null)                                        // No collider
            return;

        Debug.Log("Pickup triggered");

        // Example: an object on layer 8 gives 1<<8 = 256, and the check passes only if bit 8 is
        // set in interactsWithLayer.
        int layerCheck = interactsWithLayer & (1 << hit.gameObject.layer);               // Create a bit mask corrosponding to the object's layer and AND-ing it with the layers we want interactions with

        if (layerCheck == 0 ||                                                          // Cancel everything if the object is not on the right layer,
            heldObject ||                                                               // is already holding an object
            PickupDisabled())                                                           // or is currently in the pickup disable timer
            return;                                                                     

        // The root is grabbed, so a trigger on a child moves and reparents the whole hierarchy.
        heldObject = hit.transform.root.gameObject;                                     // Grab object ( This is why all objects with the object layer must be tagged as grabable )
        if (pickupSound)
        {
            AudioSource.PlayClipAtPoint(pickupSound, transform.position);
        }

        heldObject.transform.position = attachmentPoint.transform.position;             // Move to hold position 
        heldObject.transform.rotation = attachmentPoint.transform.rotation;

        // Runs after positioning so the object is attached to the player at the hold point.
        ToggleHeldObject(false);
    }

    bool PickupDisabled()
    {
        // Real time ignores Time.timeScale, so pausing does not stretch the cooldown.
        return (Time.realtimeSinceStartup - lastDropTime) < dropTimeoutSeconds;
        
    }

    /// <summary>
    /// Restores the layer after waitTime even if the object was picked up again in the meantime.
    /// </summary>
    IEnumerator AddToLayerDelayed(GameObject obj, int layer, float waitTime)                // Necessary to allow the object to seperate from parent element
    {
        yield return new WaitForSeconds(waitTime);
        obj.layer = layer;         
    }

    /// <summary>
    /// false makes the held object a physics-free child of the player root; true detaches it and
    /// gives it a fresh Rigidbody2D.
    /// </summary>
    void ToggleHeldObject(bool enable)                                                      // Enable/Disable solidity
    {
        if (!enable)                                                                                // Disable
        {
            // Destroy is deferred to the end of the frame, so the rigidbody still exists for the
            // rest of this frame.
            Destroy(heldObject.rigidbody2D);
            heldObject.transform.parent = transform.root;                                           // Attach to the player 

        }
        else
        {
            heldObject.transform.parent = null;
            heldObject.AddComponent("Rigidbody2D");                                                 // Attach physics
        }

        // Only the root's collider is toggled; child colliders are left to ColliderToggle.
        heldObject.collider2D.enabled = enable;                                                     // Enable collider

        // ColliderToggle and FadingSprites are turned off while held so platform shifts cannot
        // change a carried object.
        ColliderToggle colliderToggle = heldObject.GetComponent<ColliderToggle>();
        if(colliderToggle)
        {
            colliderToggle.enabled = enable;                                                        // Enable/disable ColliderToggle
        }

        FadingSprites fadingSprites = heldObject.GetComponent<FadingSprites>();
        if (fadingSprites)
        {
            fadingSprites.enabled = enable;                                                         // Enable/disable fading sprites
        }
            
    }

}
