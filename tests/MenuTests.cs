/*
 * Runs the menu scene, the end screen and scene switches through button presses, and checks
 * sprites, pages, sounds, level loads and the fading platforms. Press holds a button down for one
 * frame and lets it go in the next. The buttons come out in the order Start, Credits, Tutorial,
 * with Exit last, and moving past either end wraps around.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void VerticalMovesTheHighlightWithWraparoundAndTurnsTheFade()
    {
        Engine.Load(0);
        Press("Vertical");                                                  // Up from the first wraps to the last
        Assert.Equal("StartNormal", SpriteOf("Start"));
        Assert.Equal("ExitHover", SpriteOf("Exit"));
        // Each move turns the fade: moving to Exit lerps down, and moving back to Start lerps up.
        Assert.Equal(FadingPlatformMgr.ColorState.lerpingDown, FadingPlatformMgr.instance.colorState);
        Assert.NotNull(GameObject.Find("MenuHover(Clone)"));

        Press("-Vertical");                                                 // Down from the last wraps to the first
        Assert.Equal("ExitNormal", SpriteOf("Exit"));
        Assert.Equal("StartHover", SpriteOf("Start"));
        Assert.Equal(FadingPlatformMgr.ColorState.lerpingUp, FadingPlatformMgr.instance.colorState);

        Frames(0.5f);                                                       // The hover clip ends
        Assert.Null(GameObject.Find("MenuHover(Clone)"));
    }

    [Fact]
    public void JumpShowsAPageAndTheNextJumpHidesIt()
    {
        Engine.Load(0);
        // Down from Start highlights Credits, so this Jump shows CreditsPage.
        Press("-Vertical");
        Press("Jump");
        Assert.True(Get<SpriteRenderer>("CreditsPage").enabled);
        Press("-Vertical");                                                 // The page holds the menu
        Assert.Equal("CreditsHover", SpriteOf("Credits"));

        // A second Jump hides the page and frees the menu, so the next move reaches Tutorial.
        Press("Jump");
        Assert.False(Get<SpriteRenderer>("CreditsPage").enabled);
        Press("-Vertical");
        Press("Jump");
        Assert.True(Get<SpriteRenderer>("TutorialPage").enabled);
    }

    [Fact]
    public void AButtonWithAnotherNameOnlyPlaysTheSound()
    {
        Engine.Load(0);
        Menu menu = Get<Menu>("Menu");
        // Renaming the first button leaves Jump with nothing to do. The menu stays in its Menu
        // state, Start keeps its hover sprite, and only the MenuActive sound is spawned.
        menu.buttonInfos[0].name = "Options";
        Press("Jump");
        Assert.Equal(Menu.MenuStates.Menu, menu.menuState);
        Assert.Equal("StartHover", SpriteOf("Start"));
        Assert.NotNull(GameObject.Find("MenuActive(Clone)"));
        Assert.DoesNotContain("LoadLevel 1", log.ToString());
    }

    [Fact]
    public void JumpOnStartLoadsTheGameAndOnExitQuits()
    {
        Engine.Load(0);
        // Taken before the jump because the sprite is checked after level 1 has loaded.
        SpriteRenderer start = Get<SpriteRenderer>("Start");
        Press("Jump");
        Assert.Equal("StartActive", start.sprite.name);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Player"));

        Engine.Load(0);
        Press("Vertical");
        Press("Jump");
        Assert.Equal("ExitActive", SpriteOf("Exit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ReleasingJumpOnTheEndScreenLoadsTheMenu()
    {
        Engine.Load(2);
        // Holding Jump down for a frame does not leave the end screen; the next frame, with Jump
        // released, loads the menu.
        Engine.Frame("Jump");
        Assert.Equal(2, Application.loadedLevel);
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void SettingsAndLevelsKeepTheirFirstObjectAndLookScenesUpByName()
    {
        Engine.Load(0);
        Settings settings = Get<Settings>("Settings");
        Levels levels = Get<Levels>("Levels");
        Engine.Load(2);
        Engine.Load(0);                                                     // Both scenes bring a second Settings
        Assert.Same(settings, Get<Settings>("Settings"));
        Assert.Same(levels, Get<Levels>("Levels"));
        // Only one object of each name remains, and it is the first one.
        Assert.Single(Engine.objects, obj => obj.name == "Settings");
        Assert.Single(Engine.objects, obj => obj.name == "Levels");

        Assert.Equal(0, settings.GetMenuScene());
        Assert.Equal(1, settings.GetGameScene());
        Assert.Equal(1, levels.GetLevelScene(1));
        Assert.Equal(0, levels.GetLevelScene(2));                           // Unknown name
    }

    [Fact]
    public void PlatformsFadeInOppositeDirectionsAndShiftAtTheEnd()
    {
        Engine.Load(0);
        Engine.Frame();                                                     // The manager's Start
        Assert.Equal(1, Alpha("DecorationLeft"));
        Assert.Equal(0, Alpha("DecorationRight"));

        Engine.Load(1);                                                     // The player starts facing right
        Frames(0.5f);
        // Half a second into fades from 1 to 0 and from 0 to 1, both alphas are 0.5 to two decimal
        // places.
        Assert.Equal(0.5f, Alpha("PlatformLeft"), 2);
        Assert.Equal(0.5f, Alpha("PlatformRight"), 2);
        Assert.False(Get<Collider2D>("PlatformRight").enabled);             // No shift before the end

        // With its FadingSprites disabled, the left crate keeps the alpha it had at 0.5 seconds
        // while the platforms finish fading.
        Get<FadingSprites>("CrateLeft").enabled = false;
        Frames(0.6f);
        Assert.Equal(0, Alpha("PlatformLeft"));
        Assert.Equal(1, Alpha("PlatformRight"));
        Assert.True(Get<Collider2D>("PlatformRight").enabled);
        Assert.Equal(0.5f, Alpha("CrateLeft"), 2);                          // Left alone while disabled
    }
}
