using UnityEngine;

/// <summary>
/// Follows the platform fade of its type: sets the alpha of the sprites on this object and its children.
/// </summary>
public class FadingSprites : MonoBehaviour
{
    public enum PlatformType
    {
        neutral,
        left,
        right,
        count
    }
    public PlatformType type;                                                   // Fade it follows

    // Use this for initialization
    void Start()
    {
        if (type == PlatformType.left)                                          // Register to event
        {
            FadingPlatformMgr.platformFadeEventLeft += OnFade;
        }
        else if (type == PlatformType.right)
        {
            FadingPlatformMgr.platformFadeEventRight += OnFade;
        }
    }

    // Listener from FadingPlatformMgr
    void OnFade(float alpha)
    {
        if (!enabled)                                                           // A held object keeps its alpha
            return;

        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }
}
