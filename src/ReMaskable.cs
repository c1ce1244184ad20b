/*
 * Moves its object to the layer named for each platform shift, so what it collides with follows
 * the active platform set.
 */
using UnityEngine;

    public class ReMaskable : MonoBehaviour
    {
        public string layerNeutral = "Player";
        public string layerLeft = "PlayerLeft";
        public string layerRight = "PlayerRight";

        // Use this for initialization
        void Start()
        {
            Debug.Log("Remove this component! ReMaskable::" + gameObject.name);

            FadingPlatformMgr.platformStateEvent += OnShift;                    // Register to event
             
        }

        // Actions to update collider position on sprite change
        void OnShift(FadingSprites.PlatformType type)
        {
            // The collider is turned off around the layer change and back on after, so physics
            // picks it up again under the new layer.
            collider2D.enabled = false;                                          // Turn off 

            // The count value matches no case, so the layer stays as it was.
            switch (type)
            {
                case FadingSprites.PlatformType.neutral:
                    gameObject.layer = LayerMask.NameToLayer(layerNeutral);
                    break;
                case FadingSprites.PlatformType.left:
                    gameObject.layer = LayerMask.NameToLayer(layerLeft);
                    break;
                case FadingSprites.PlatformType.right:
                    gameObject.layer = LayerMask.NameToLayer(layerRight);
                    break;
            }
            collider2D.enabled = true;

            rigidbody2D.WakeUp();                                               // Force rigidbodies to wake up in new configuration
        }

    }
