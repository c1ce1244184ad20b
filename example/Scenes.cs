/*
 * Builds each scene of the game in code, one method per scene index, which the engine calls
 * through builders once a level load has removed every unparented object that DontDestroyOnLoad
 * did not keep. Each builder creates objects, adds components to them and only then sets their
 * fields. Adding a component to a live object runs its Awake and OnEnable at once, so those
 * scripts still see default field values; the values assigned here are in place from Start, which
 * runs on the next frame. Small helpers make the shared pieces: named sprites, the camera, menu
 * buttons, platforms, crates, clips and template sound objects.
 */
using UnityEngine;

/// <summary>
/// The game's scenes by index, as Settings names them: 0 the menu, 1 the game, 2 the end screen. Unity
/// loads them from the editor's scene files; here they are built in code. The art is blank placeholder
/// sprites (a Sprite with a name) and the sounds are named clips.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Indexed by level: Engine.Load(1) or Application.LoadLevel(1) ends up calling Game. The order
    /// must match the indices given in Settings.sceneInfos and in the menu's LevelInfo.
    /// </summary>
    public static readonly System.Action[] builders = { Menu, Game, End };

    /// <summary>
    /// Looked up once, when the class is first used. Platform puts every platform on this layer and
    /// the player's overlapDeathMask takes the same bit, so both always name the same layer.
    /// </summary>
    static readonly int platformLayer = LayerMask.NameToLayer("Platform");

    static void Menu()
    {
        SettingsAndMain();
        // The single level entry points at index 1, which builders maps to Game.
        new GameObject("Levels").AddComponent<Levels>().levelInfos = new[] { new LevelInfo { name = "Level_1", index = 1 } };
        Camera();
        // These decorations fade with the left and right platforms. FadingSprites subscribes to
        // the fade events in Start, so it uses the type assigned here after AddComponent.
        Sprite("DecorationLeft", -4, 3).AddComponent<FadingSprites>().type = FadingSprites.PlatformType.left;
        Sprite("DecorationRight", 4, 3).AddComponent<FadingSprites>().type = FadingSprites.PlatformType.right;
        new GameObject("FadingPlatformMgr").AddComponent<FadingPlatformMgr>();
        // MenuButton places the buttons downward from y 1 by index: Start at 1, Credits at 0,
        // Tutorial at -1 and Exit at -2.
        ButtonInfo[] buttons = { MenuButton("Start", 0, States.Game), MenuButton("Credits", 1, States.Menu), MenuButton("Tutorial", 2, States.Menu), MenuButton("Exit", 3, States.Exit) };
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.buttonInfos = buttons;
        menu.credits = Sprite("CreditsPage", 0, 0);
        // Both pages start with their sprite renderer off, so Print lists them as renderer=off.
        menu.credits.renderer.enabled = false;
        menu.tutorial = Sprite("TutorialPage", 0, 0);
        menu.tutorial.renderer.enabled = false;
        // Menu sounds are templates: they stay out of Engine.objects, so they get no frames and
        // are not printed.
        menu.audioMenuHover = SoundObject("MenuHover");
        menu.audioMenuActive = SoundObject("MenuActive");
    }

    // The left platform holds the player at the start, so turning left crushes it there; the right one
    // is below the player's path, so it can run and wrap round the screen.
    static void Game()
    {
        Camera();
        Platform("PlatformLeft", -3, 0, FadingSprites.PlatformType.left);
        Platform("PlatformRight", 3, -2, FadingSprites.PlatformType.right);
        Crate("CrateLeft", -7, FadingSprites.PlatformType.left);
        Crate("CrateRight", 7, FadingSprites.PlatformType.right);
        new GameObject("FadingPlatformMgr").AddComponent<FadingPlatformMgr>();
        // A 20 by 1 collider tagged Death at y -5, lower than both platforms (y 0 and y -2).
        GameObject deathZone = Sprite("DeathZone", 0, -5);
        deathZone.tag = "Death";
        deathZone.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);

        GameObject player = Sprite("Player", -3, 0);                          // After the platforms, so their colliders turn before it tests for overlap
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<PlayerFacing>().flipSound = Clip("Flip");
        // The hand starts at (-2.5, 0.5), which is 0.5 right of and 0.5 above the player at (-3,
        // 0). Once it is parented, it moves by the same amount whenever the player's position is
        // set.
        GameObject hand = new GameObject("AttachmentPoint");
        hand.transform.position = new Vector3(-2.5f, 0.5f);
        hand.transform.parent = player.transform;
        PickupObject pickup = player.AddComponent<PickupObject>();
        // A one-bit mask for the Pickup layer, which is the layer Crate puts each crate on.
        pickup.interactsWithLayer = 1 << LayerMask.NameToLayer("Pickup");
        pickup.attachmentPoint = hand;
        pickup.dropButton = "Fire1";
        PlayerDeathController death = player.AddComponent<PlayerDeathController>();
        death.deathClip = Clip("Death");
        death.whoops = SoundObject("Whoops");
        // A template: the SpriteRenderer added on the next line is not woken, and the object takes
        // part in frames only as an instantiated copy named Explosion(Clone).
        death.explosion = Engine.Prefab("Explosion");
        death.explosion.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Explosion" };
        Destructible destructible = player.AddComponent<Destructible>();
        destructible.isPlayer = true;
        destructible.overlapDeathMask = 1 << platformLayer;
        destructible.deathEffect = Engine.Prefab("DeathEffect");
        destructible.deathSound = Clip("Crush");
        player.AddComponent<ReMaskable>();
        player.AddComponent<ScreenWrap>();
    }

    static void End()
    {
        // Menu and End both build Settings and Main; Game builds neither of them.
        SettingsAndMain();
        Sprite("EndScreen", 0, 0).AddComponent<EndScreen>();
    }

    static void SettingsAndMain()
    {
        // These indices match the order of builders.
        new GameObject("Settings").AddComponent<Settings>().sceneInfos = new[] { Scene("Menu", 0), Scene("Game", 1), Scene("End", 2) };
        new GameObject("Main").AddComponent<Main>();
    }

    static SceneInfo Scene(string name, int index)
    {
        return new SceneInfo { name = name, index = index };
    }

    static void Camera()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        // In Unity terms the view is 10 units high (twice orthographicSize) and about 17.8 units
        // wide at 16:9.
        camera.orthographicSize = 5;
        camera.aspect = 16.0f / 9;
    }

    static GameObject Sprite(string name, float x, float y)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        // The sprite takes the object's name, which is what Print shows after sprite=.
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return obj;
    }

    static ButtonInfo MenuButton(string name, int index, States state)
    {
        GameObject obj = Sprite(name, 0, 1 - index);
        Button button = obj.AddComponent<Button>();
        // The sprites are in the order normal, hover, active, and the next line indexes into that
        // order.
        button.sprites = new[] { new Sprite { name = name + "Normal" }, new Sprite { name = name + "Hover" }, new Sprite { name = name + "Active" } };
        obj.GetComponent<SpriteRenderer>().sprite = button.sprites[index == 0 ? 1 : 0];    // The first button starts highlighted
        return new ButtonInfo { name = name, index = index, button = button, state = state };
    }

    static void Platform(string name, float x, float y, FadingSprites.PlatformType type)
    {
        GameObject platform = Sprite(name, x, y);
        platform.layer = platformLayer;
        // The box is 4 units wide and 1 high.
        platform.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
        platform.AddComponent<FadingSprites>().type = type;
        platform.AddComponent<ColliderToggle>().type = type;
    }

    static void Crate(string name, float x, FadingSprites.PlatformType type)
    {
        // Crates sit at y 0 near the outer edges, at x -7 and x 7.
        GameObject crate = Sprite(name, x, 0);
        crate.layer = LayerMask.NameToLayer("Pickup");
        crate.AddComponent<BoxCollider2D>();
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<FadingSprites>().type = type;
        ColliderToggle toggle = crate.AddComponent<ColliderToggle>();
        toggle.type = type;
        toggle.freezeRigidbody2D = true;
    }

    static AudioClip Clip(string name)
    {
        // Every clip lasts 0.5 s. At the fixed 1/60 s step that is 30 frames.
        return new AudioClip { name = name, length = 0.5f };
    }

    // A sound that removes itself when its clip ends.
    static GameObject SoundObject(string name)
    {
        // Engine.Prefab takes the object out of Engine.objects and marks it as a template, so the
        // two components added here are not woken.
        GameObject sound = Engine.Prefab(name);
        sound.AddComponent<AudioSource>().clip = Clip(name);
        sound.AddComponent<AudioController>();
        return sound;
    }
}
