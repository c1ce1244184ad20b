using System.IO;
using UnityEngine;
using Xunit;

// The stand-in is one world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with the game's scenes, and reads what the stand-in prints.
/// </summary>
public abstract class World
{
    protected readonly StringWriter log = new StringWriter();

    protected World()
    {
        Engine.Reset();
        Engine.scenes = Scenes.builders;
        System.Console.SetOut(log);
    }

    // Down in one frame, let go in the next.
    protected static void Press(string button)
    {
        Engine.Frame(button);
        Engine.Frame();
    }

    protected static void Frames(float seconds)
    {
        for (int frame = 0; frame < seconds / Time.deltaTime; frame++)
        {
            Engine.Frame();
        }
    }

    protected static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string SpriteOf(string name)
    {
        return Get<SpriteRenderer>(name).sprite.name;
    }

    protected static float Alpha(string name)
    {
        return Get<SpriteRenderer>(name).color.a;
    }
}
