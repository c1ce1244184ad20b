using UnityEngine;


/// <summary>
/// Explodes this object when a platform shift leaves one of its colliders inside geometry on
/// overlapDeathMask.
/// </summary>
public class Destructible : MonoBehaviour                                   // Class to handle explosion of player if they fall in a fading object
{
    /// <summary>
    /// Listeners get the destroyed object so one handler can serve many destructibles.
    /// </summary>
    public delegate void DeathListener(Destructible deadObject);

    private event DeathListener _deathEvent;
    /// <summary>
    /// The add and remove accessors keep deathListenerCount in step so Death can skip raising an
    /// event with no subscribers.
    /// </summary>
    public event DeathListener deathEvent
    {
        add { deathListenerCount++; _deathEvent += value; }
        remove { deathListenerCount--; _deathEvent -= value; }
    }

    /// <summary>
    /// Fraction of each collider that is tested, so only deep overlap kills: a radius 0.5 circle is
    /// tested at radius 0.1.
    /// </summary>
    private const float overlap = 0.2f;

    public LayerMask overlapDeathMask;                                      // The layer to check here

    public GameObject deathEffect;
    public AudioClip deathSound;

    public bool isPlayer = false;                                           // Is this the player destructible?

    int deathListenerCount = 0;

    // Use this for initialization
    void Start()
    {
        // Subscribing goes through FadingPlatformMgr.instance, which creates a manager if none
        // exists yet.
        FadingPlatformMgr.platformStateEvent += OnShift;                    // Register to event
    }

    // Listener from FadingPlatformMgr
    void OnShift(FadingSprites.PlatformType state)                                   // If the player is in a fading object when it shifts -> player explodes
    {
        // Colliders are fetched on every shift, so ones added or removed at runtime are included.
        Collider2D[] myColliders = GetComponentsInChildren<Collider2D>();   // Get colliders

        for (int i = 0; i < myColliders.Length; i++)
        {
            // Exact type match, so other Collider2D types are never tested.
            if (myColliders[i].GetType() == typeof(CircleCollider2D))       // Circlecast
            {
                CircleCollider2D collider = myColliders[i] as CircleCollider2D;

                // Point is transformed from local space to world space
                if (Physics2D.OverlapCircle(transform.TransformPoint(collider.center), collider.radius * overlap, overlapDeathMask))
                {
                    // Death
                    Death();
                    return;
                }

            }

            else if (myColliders[i].GetType() == typeof(BoxCollider2D))      // Boxcast
            {
                // The tested box keeps the collider's centre and is shrunk by overlap: a 1 by 2
                // box is tested as 0.2 by 0.4.
                BoxCollider2D collider = myColliders[i] as BoxCollider2D;

                // Points are transformed from local space to world space
                if (Physics2D.OverlapArea(transform.TransformPoint(collider.center - collider.size * 0.5f * overlap),
                                          transform.TransformPoint(collider.center + collider.size * 0.5f * overlap), overlapDeathMask))                  
                {
                    //Death
                    Death();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per shift: OnShift stops at the first collider found inside the geometry.
    /// </summary>
    void Death()                                                                                    // Ticket to never, you dead
    {
        if (deathEffect)
        {
            Instantiate(deathEffect, transform.position, transform.rotation);
        }

        if (deathSound)
        {
            AudioSource.PlayClipAtPoint(deathSound, transform.position);
        }

        // Invoking the private event with no subscribers would throw, so the count guards it.
        if (deathListenerCount > 0)
        {
            _deathEvent(this);                                              // Let anything listening to us yo!
        }

        // The player stays active so its PlayerDeath handler runs; other objects are only
        // deactivated, not destroyed.
        if (isPlayer)                                                       // Player is special!
        {
            gameObject.SendMessage("PlayerDeath", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            gameObject.SetActive(false);                                    // Turn off
        }
    }

}
