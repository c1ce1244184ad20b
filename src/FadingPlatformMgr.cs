using UnityEngine;

/// <summary>
/// Lazily created singleton that fades left and right platform alpha in opposite directions and
/// raises the state shift near the end of each fade.
/// </summary>
public class FadingPlatformMgr : MonoBehaviour                          // Master class to handle lerping of sprite alpha and underlying fading/not-fading action 
{
    private static FadingPlatformMgr _instance = null;
    public static FadingPlatformMgr instance
    {
        get
        {
            // Creates a new manager on first access when the scene has none, so registering
            // anywhere brings one into existence.
            if (_instance == null)
            {
                GameObject holder = new GameObject("FadingPlatformMgr");
                _instance = holder.AddComponent<FadingPlatformMgr>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Actually a rate, alpha per second: 1.0 means a full fade takes one second, 2.0 half a
    /// second.
    /// </summary>
    public float alphaTime = 1.0f;                                      // How long to lerp over
    /// <summary>
    /// The shift is raised once alpha is within this distance of the end: 0.1 raises it from alpha
    /// 0.9 on a fade up.
    /// </summary>
    public float alphaStop = 0.0f;                                      // If there is going to be shifting too early, increase this value. Usually a bad sign....
    float myAlpha = 1.0f;                                               // To keep track of alpha value
    public enum ColorState                                              // Internal state to drive alpha lerp
    {
        doneLerping,
        lerpingDown,
        lerpingUp,
        count
    }
    public ColorState colorState;
    Color newColor;

    // For color updates
    public delegate void PlatformFadeListener(float alpha);                                 // Constant updates of alpha value
    private event PlatformFadeListener _platformFadeEventLeft;                              // Alpha color event listener
    public static event PlatformFadeListener platformFadeEventLeft                          // Left color
    {
        // Counters stay in step with the private events so invocations can skip having no
        // subscribers.
        add { instance.fadeListenerCountLeft++; instance._platformFadeEventLeft += value; }
        remove { instance.fadeListenerCountLeft--; instance._platformFadeEventLeft -= value; }
    }
    private event PlatformFadeListener _platformFadeEventRight;
    public static event PlatformFadeListener platformFadeEventRight                         // Right color
    {
        add { instance.fadeListenerCountRight++; instance._platformFadeEventRight += value; }
        remove { instance.fadeListenerCountRight--; instance._platformFadeEventRight -= value; }
    }

    // For state shifts
    public delegate void PlatformShiftListener(FadingSprites.PlatformType state);           // Shifting listeners
    private event PlatformShiftListener _platformStateEvent;                                

    int fadeListenerCountLeft = 0;
    int fadeListenerCountRight = 0;
    int shiftListenerCount = 0;

    public static event PlatformShiftListener platformStateEvent                            // State shifts
    {
        add { instance.shiftListenerCount++; instance._platformStateEvent += value; }
        remove { instance.shiftListenerCount--; instance._platformStateEvent -= value; }
    }

    public delegate void PlayerFacingListener();                                            // Player facing shifts (set the lerp and UX value)                       
    public static event PlayerFacingListener playerFacingEvent;                             

    /// <summary>
    /// A second manager logs and pauses the editor but still subscribes below.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Debug.Log("Mutliple Platform Managers! " + gameObject.name);
            Debug.Log("THIS GUY : " + _instance.gameObject.name);
            Debug.Break();
        }
        else
        {
            _instance = this;
        }

        // PlayerFacing raises this event in Start without a null check, so this Awake must run
        // first.
        PlayerFacing.playerFacingEvent += SetPlatformsVisible;                              // Register to player facing event
    }

    /// <summary>
    /// Initial state: left fully shown and right hidden, matching myAlpha starting at 1.
    /// </summary>
    void Start()
    {
        if (fadeListenerCountLeft > 0)                                              // Set visible on left
        {
            _platformFadeEventLeft(1);
        }

        if (fadeListenerCountRight > 0)                                             // Set invisible on right
        {
            _platformFadeEventRight(0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (colorState == ColorState.lerpingUp)                                      // Route to LerpAlpha
        {
            // The start argument is unused and only the end value matters.
            LerpAlpha(0, 1);

            if (fadeListenerCountLeft > 0)                                          // Update left
            {
                _platformFadeEventLeft(myAlpha);
            }

            if (fadeListenerCountRight > 0)                                         // Update right
            {
                // Right always gets the complement: alpha 0.3 gives left 0.3 and right 0.7.
                _platformFadeEventRight(1.0f - myAlpha);
            }
        }
        else if (colorState == ColorState.lerpingDown)
        {
            LerpAlpha(1, 0);

            if (fadeListenerCountLeft > 0)
            {
                _platformFadeEventLeft(myAlpha);
            }

            if (fadeListenerCountRight > 0)
            {
                _platformFadeEventRight(1.0f - myAlpha);
            }
        }
    }

    /// <summary>
    /// Only -1 and 1 select a direction; any other value shows the left set. type is fixed to left,
    /// so the right branch never runs.
    /// </summary>
    public static void SetPlatformsVisible(float direction)                                 // Toggle platforms in responce to player facing
    {
        bool showLeftPlatform = true;
        FadingSprites.PlatformType type = FadingSprites.PlatformType.left;          // We will only have two mask states implemented, they will be on the left and right. More complex programs will require a more robust Enum/listener object  structure to set/chain up

        // -1 starts lerpingUp toward 1 and then raises the left shift; 1 lerps down and raises
        // right.
        if (direction == -1)                                                        // Swapping from right to left
        {
            showLeftPlatform = true;
        }
        else if (direction == 1)                                                    // Reverse
        {
            showLeftPlatform = false;
        }


        if (type == FadingSprites.PlatformType.left)                                // Lerp logic to handle!
        {
            if (showLeftPlatform)
            {
                // Each call restarts the fade from the current alpha, so reversing mid-fade runs
                // back smoothly.
                instance.colorState = ColorState.lerpingUp;
            }
            else
            {
                instance.colorState = ColorState.lerpingDown;
            }
        }
        else if (type == FadingSprites.PlatformType.right)
        {
            if (showLeftPlatform)
            {
                instance.colorState = ColorState.lerpingDown;
            }
            else
            {
                instance.colorState = ColorState.lerpingUp;
            }
        }

    }

    public void LerpAlpha(float startAlpha, float endAlpha)                                     // Lerping logic over time. Start and end are for color, not underlying action
    {
        if (colorState == ColorState.lerpingUp)                                                 // Up case (left initialize)
        {
            myAlpha += alphaTime * Time.deltaTime;                                              // Increase over time

            // This fires every frame the threshold holds until the fade ends, so listeners may get
            // the same state several times; ColliderToggle drops repeats.
            if (myAlpha >= endAlpha - alphaStop && shiftListenerCount > 0)                      // Signal at too-early value
            {
                _platformStateEvent(FadingSprites.PlatformType.left);
            }

            if (myAlpha >= endAlpha)                                                            // Done crrently
            {
                // Clamped so an overshoot of one frame's step never leaves alpha outside 0 to 1.
                myAlpha = endAlpha;
                colorState = ColorState.doneLerping;
            }

        }
        else if (colorState == ColorState.lerpingDown)
        {
            myAlpha -= alphaTime * Time.deltaTime;

            if (myAlpha <= endAlpha + alphaStop && shiftListenerCount > 0)
            {
                _platformStateEvent(FadingSprites.PlatformType.right);
            }

            if (myAlpha <= endAlpha)
            {
                myAlpha = endAlpha;
                colorState = ColorState.doneLerping;
            }
        }
    }

}
