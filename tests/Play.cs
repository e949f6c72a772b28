using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scenes, its commands and the stand-in's player loop.
/// </summary>
static class Play
{
    public static WorldScript World => PlayerLoop.SceneObjects.Select(o => o.GetComponent<WorldScript>()).FirstOrDefault(w => w != null);

    public static string Screen => Program.Screen();

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    public static void Title()
    {
        WorldSettings.Controls.InvertY = false;
        Scenes.Register();
        PlayerLoop.LoadFirstScene(Scenes.Title);
    }

    // The game scene on its title menu.
    public static WorldScript Game()
    {
        Title();
        Run("click Play", "frames 1");
        return World;
    }

    // Launched from the dock at level 1, under manual control.
    public static WorldScript Flying()
    {
        Game();
        Run("press Submit", "press Submit");
        Until(() => World.ActiveMode is ManualMode, 2000);
        return World;
    }

    public static void Until(Func<bool> done, int maxFrames)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            PlayerLoop.RunFrame();
        Assert.True(done(), "not reached in " + maxFrames + " frames");
    }

    public static void PlaceShip(Vector3 position, Vector3 euler)
    {
        World.PrimaryCamera.transform.position = position;
        World.PrimaryCamera.transform.rotation = Quaternion.Euler(euler);
    }

    public static int Count<T>() where T : WorldEntityBehaviour
    {
        return World.Entities.Count(e => !e.IsDestroyed() && e.ObjectC.GetComponent<T>() != null);
    }

    public static T Find<T>() where T : WorldEntityBehaviour
    {
        return World.Entities.Where(e => !e.IsDestroyed()).Select(e => e.ObjectC.GetComponent<T>()).FirstOrDefault(b => b != null);
    }
}
