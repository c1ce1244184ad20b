/*
 * Runs level 1 through whole frames and checks what the player and the scene do: turning with
 * velocity, platform shifts that switch colliders, crate bodies and the player's layer, death by
 * crushing or by a death trigger, carrying and throwing a pickup, and wrapping past the screen's
 * edges. World's constructor gives each test an empty world, and this constructor then loads scene
 * 1 and keeps the player it finds there. Input comes from velocities, positions, SendMessage calls
 * and button presses. Checks read component state and the console text that World captures, where
 * each played sound shows up as a Sound line.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : World
{
    readonly GameObject player;

    /// <summary>
    /// The base constructor has already reset the engine and set the scenes, so Load(1) builds the
    /// game scene on an empty world. player holds only this load's object, which is why the reload
    /// test looks the player up again by name.
    /// </summary>
    public GameplayTests()
    {
        Engine.Load(1);
        player = GameObject.Find("Player");
    }

    // The player starts facing right: one fade later the right set is solid.
    void ShiftRight()
    {
        // 1.1 seconds rather than 1 runs past the end of the roughly one-second fade (alpha is 0.5
        // at half a second in MenuTests), so the shift has surely happened when this returns.
        Frames(1.1f);
    }

    [Fact]
    public void VelocityBeyondDeadZoneTurnsThePlayer()
    {
        PlayerFacing facing = player.GetComponent<PlayerFacing>();
        ShiftRight();
        // A speed of 1 is beyond the dead zone, so a single frame is enough for the turn, the
        // mirrored scale and the change of fade.
        player.rigidbody2D.velocity = new Vector2(-1, 0);
        Engine.Frame();
        Assert.Equal(PlayerFacing.Facing.Left, facing.facing);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.Equal(FadingPlatformMgr.ColorState.lerpingUp, FadingPlatformMgr.instance.colorState);
        // The stub's PlayClipAtPoint writes "Sound <clip name> at <position>" to the captured
        // console.
        Assert.Contains("Sound Flip", log.ToString());

        player.rigidbody2D.velocity = new Vector2(0.1f, 0);                // Inside deadZone
        Engine.Frame();
        Assert.Equal(PlayerFacing.Facing.Left, facing.facing);
        Assert.Equal(-1, player.transform.localScale.x);

        player.rigidbody2D.velocity = new Vector2(1, 0);
        Engine.Frame();
        Assert.Equal(PlayerFacing.Facing.Right, facing.facing);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.Equal(FadingPlatformMgr.ColorState.lerpingDown, FadingPlatformMgr.instance.colorState);
    }

    [Fact]
    public void CollidersAreOnOnlyForTheirShift()
    {
        ShiftRight();
        Assert.True(Get<Collider2D>("PlatformRight").enabled);
        Assert.False(Get<Collider2D>("PlatformLeft").enabled);
        Assert.True(Get<Rigidbody2D>("CrateLeft").isKinematic);
        Assert.False(Get<Rigidbody2D>("CrateRight").isKinematic);

        // With the collider switched off by hand, a repeat request for the right set,
        // SetPlatformsVisible(1), visibly leaves it untouched.
        Get<Collider2D>("PlatformRight").enabled = false;
        FadingPlatformMgr.SetPlatformsVisible(1);
        Engine.Frame();                                                     // The same shift again is ignored
        Assert.False(Get<Collider2D>("PlatformRight").enabled);

        player.transform.position = new Vector3(0, 3);                     // Out of the left platform's way
        // With its ColliderToggle disabled, the left crate misses the shift. Enabling the toggle
        // again applies the current shift at once, turning the collider on and the body dynamic.
        Get<ColliderToggle>("CrateLeft").enabled = false;
        FadingPlatformMgr.SetPlatformsVisible(-1);
        Frames(1.1f);
        Assert.True(Get<Collider2D>("PlatformLeft").enabled);
        Assert.False(Get<Collider2D>("CrateLeft").enabled);                // Recorded while disabled
        Get<ColliderToggle>("CrateLeft").enabled = true;
        Assert.True(Get<Collider2D>("CrateLeft").enabled);
        Assert.False(Get<Rigidbody2D>("CrateLeft").isKinematic);
    }

    [Fact]
    public void TheShiftMovesThePlayerToItsLayer()
    {
        ShiftRight();
        Assert.Equal(LayerMask.NameToLayer("PlayerRight"), player.layer);
        player.transform.position = new Vector3(0, 3);
        FadingPlatformMgr.SetPlatformsVisible(-1);
        Frames(1.1f);
        Assert.Equal(LayerMask.NameToLayer("PlayerLeft"), player.layer);
    }

    [Fact]
    public void TurningLeftInsideTheLeftPlatformCrushesThePlayer()
    {
        ShiftRight();
        // -0.5 is beyond the dead zone, so the player turns left while standing inside the left
        // platform, and is crushed when that platform turns solid around it.
        player.rigidbody2D.velocity = new Vector2(-0.5f, 0);
        Frames(1.1f);
        Assert.False(player.activeSelf);
        Assert.Contains("Sound Crush", log.ToString());
        Assert.NotNull(GameObject.Find("DeathEffect(Clone)"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));               // PlayerDeath
    }

    [Fact]
    public void OnlyOverlapKillsAndANonPlayerIsDeactivatedWithItsDeathEvent()
    {
        Destructible destructible = player.GetComponent<Destructible>();
        Destructible dead = null;
        destructible.deathEvent += deadObject => dead = deadObject;
        // With isPlayer false, the death still fires the event and deactivates the object, but no
        // explosion is spawned.
        destructible.isPlayer = false;
        ShiftRight();                                                       // The right platform is clear of the player
        Assert.True(player.activeSelf);
        Assert.Null(dead);

        FadingPlatformMgr.SetPlatformsVisible(-1);
        Frames(1.1f);
        Assert.Same(destructible, dead);
        Assert.False(player.activeSelf);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void ADeathTriggerKillsThePlayerAndReloadsTheLevel()
    {
        GameObject deathZone = GameObject.Find("DeathZone");
        Engine.Frame();
        deathZone.tag = "Untagged";
        player.SendMessage("OnTriggerEnter2D", deathZone.collider2D);
        Assert.True(player.activeSelf);                                     // Another tag does nothing

        deathZone.tag = "Death";
        // A scale of 2 lets the test show that the explosion takes on the player's scale as well
        // as its position.
        player.transform.localScale = new Vector3(2, 2, 1);
        player.SendMessage("OnTriggerEnter2D", deathZone.collider2D);
        Assert.False(player.activeSelf);
        Assert.Contains("Sound Death", log.ToString());
        Assert.Equal(new Vector3(0, -10), GameObject.Find("Whoops(Clone)").transform.position);
        Assert.Equal(player.transform.position, GameObject.Find("Explosion(Clone)").transform.position);
        Assert.Equal(2, GameObject.Find("Explosion(Clone)").transform.localScale.x);

        // At 3.4 seconds the player can no longer be found by name. Only after 0.2 seconds more
        // has the level been loaded again, with a new, active player.
        Frames(3.4f);
        Assert.Null(GameObject.Find("Player"));
        Frames(0.2f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(GameObject.Find("Player").activeSelf);
    }

    [Fact]
    public void APickupIsHeldAndThrownWithACooldown()
    {
        GameObject crate = GameObject.Find("CrateRight");
        ShiftRight();                                                       // Also past the cooldown from the start
        player.SendMessage("OnTriggerEnter2D", Get<Collider2D>("PlatformLeft"));
        Assert.Null(Get<Transform>("PlatformLeft").parent);                // Not on interactsWithLayer

        player.SendMessage("OnTriggerEnter2D", crate.collider2D);
        // One frame after the trigger, the crate hangs at the attachment point as the player's
        // child, with no body and with its collider, toggle and fading switched off.
        Engine.Frame();
        Assert.Same(player.transform, crate.transform.parent);
        Assert.Equal(Get<Transform>("AttachmentPoint").position, crate.transform.position);
        Assert.Null(crate.rigidbody2D);
        Assert.False(crate.collider2D.enabled);
        Assert.False(crate.GetComponent<ColliderToggle>().enabled);
        Assert.False(crate.GetComponent<FadingSprites>().enabled);

        Press("Fire1");
        Assert.Null(crate.transform.parent);
        Assert.Equal(LayerMask.NameToLayer("Noninteractive"), crate.layer);
        // The throw adds a new body with mass 1, and the stub's AddForce adds force times
        // deltaTime over mass, so this velocity means a force of (100, 100).
        Assert.Equal(new Vector2(100, 100) * Time.deltaTime, crate.rigidbody2D.velocity);
        player.SendMessage("OnTriggerEnter2D", Get<Collider2D>("CrateLeft"));
        Assert.Null(Get<Transform>("CrateLeft").parent);                   // Nothing is picked up right after a drop

        Frames(1);
        Assert.Equal(LayerMask.NameToLayer("Pickup"), crate.layer);
    }

    [Fact]
    public void AnObjectPastAnEdgeMovesToTheOtherEdge()
    {
        // The half width the stub's camera shows: orthographicSize 5 times aspect 16/9, about
        // 8.89.
        float edge = 5 * 16.0f / 9;
        Engine.Frame();
        // x = -9.99 is 1.1 past the left edge and lands on the right edge at 8.89 with y kept, so
        // the wrapping margin lies between 0.9 and 1.1.
        player.transform.position = new Vector3(-edge - 1.1f, 2);
        Engine.Frame();
        Assert.Equal(new Vector3(edge, 2), player.transform.position);
        player.transform.position = new Vector3(edge + 1.1f, 2);
        Engine.Frame();
        Assert.Equal(new Vector3(-edge, 2), player.transform.position);
        player.transform.position = new Vector3(-edge - 0.9f, 2);          // Within the margin
        Engine.Frame();
        Assert.Equal(-edge - 0.9f, player.transform.position.x);
    }
}
