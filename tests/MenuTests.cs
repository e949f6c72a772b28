/*
 * Checks the pause menu with its help screen and the console with its commands, both of which
 * suspend flight and then restore the same mode object, and how a wrapped entity places its
 * copies. Pause and console are shown to freeze the world by comparing PlayerPosition before and
 * after 30 frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PauseMenuFreezesResumesShowsHelpAndQuitsToTitle()
    {
        WorldScript world = Play.Flying();
        Mode flight = world.ActiveMode;

        // The position is read after the pause press, so the 30 frames show that nothing moves
        // while paused.
        Play.Run("press Cancel");
        Vector3 position = world.PlayerPosition;
        Play.Run("frames 30");
        Assert.IsType<PauseMode>(world.ActiveMode);
        Assert.Equal(position, world.PlayerPosition);
        Assert.Contains("[Resume]", Play.Screen);
        // Submit resumes the very mode instance that was running, not a fresh one, and removes the
        // menu.
        Play.Run("press Submit");
        Assert.Same(flight, world.ActiveMode);
        Assert.DoesNotContain("[Resume]", Play.Screen);

        Play.Run("press Cancel", "click Help");
        Assert.IsType<HelpMode>(world.ActiveMode);
        Assert.True(world.HelpPanel.activeInHierarchy);
        // Cancel backs out of help to the pause menu, and one frame later the help panel is
        // hidden.
        Play.Run("press Cancel", "frames 1");
        Assert.IsType<PauseMode>(world.ActiveMode);
        Assert.False(world.HelpPanel.activeInHierarchy);

        Play.Run("click Quit to Title");
        Assert.IsType<TitleMode>(world.ActiveMode);
        Assert.Contains("[Start Game]", Play.Screen);
    }

    [Fact]
    public void ConsoleFreezesTheWorldRunsCommandsAndClosesBackToTheSameMode()
    {
        WorldScript world = Play.Flying();
        Mode flight = world.ActiveMode;

        Play.Run("key BackQuote");
        Vector3 position = world.PlayerPosition;
        Play.Run("frames 30");
        Assert.IsType<ConsoleMode>(world.ActiveMode);
        Assert.True(world.ConsolePanel.activeInHierarchy);
        Assert.Equal(position, world.PlayerPosition);

        // The second Return follows nothing typed. Unknown words such as fly are reported, not
        // run.
        Play.Run("type help", "key Return", "type version", "key Return", "type debug", "key Return", "key Return", "type fly", "key Return");
        Assert.Contains("Commands: help, version, debug", world.ConsoleOutput.text);
        Assert.Contains(Common.Version, world.ConsoleOutput.text);
        Assert.Contains("Debug mode is on", world.ConsoleOutput.text);
        Assert.True(Common.DebugMode);
        Assert.Contains("Unknown command 'fly'", world.ConsoleOutput.text);
        // debug is a toggle, so a second call turns debug mode off.
        Play.Run("type debug", "key Return");
        Assert.False(Common.DebugMode);

        Play.Run("key BackQuote");
        Assert.Same(flight, world.ActiveMode);
        Assert.False(world.ConsolePanel.activeInHierarchy);
    }

    [Fact]
    public void EntityCopiesStandAtTheWrappedOffsetsAndGoWithIt()
    {
        WorldScript world = Play.Flying();
        world.ClearEntities();
        WorldEntity entity = world.CreateEntity(world.PrefabTurretSmoke, new Vector3(95, 0, -99), Quaternion.identity);

        // Moving the entity to x 105 and updating wraps it to -95 by subtracting 200. Its E copy
        // stands 200 further along x, at 105, and its NW copy 200 back in x and 200 forward in z,
        // at (-295, 0, 101).
        entity.Position = new Vector3(105, 0, -99);
        entity.UpdatePositions();
        Assert.Equal(new Vector3(-95, 0, -99), entity.Position);
        Assert.Equal(new Vector3(105, 0, -99), entity.ObjectE.position);
        Assert.Equal(new Vector3(-295, 0, 101), entity.ObjectNW.position);
        Play.PlaceShip(new Vector3(105, 10, -99), Vector3.zero);
        // The ship sits 10 units above the E copy but more than 200 from the main position, so
        // DistanceToPlayer must take the wrapped copies into account.
        Assert.Equal(10, entity.DistanceToPlayer(), 3);

        // The smoke ends itself; its copies go with it.
        Play.Until(() => entity.IsDestroyed(), 1100);
        // One more frame lets the destruction finish. After that the SE copy compares equal to
        // null and the world's entity list is empty.
        Play.Run("frames 1");
        Assert.True(entity.ObjectSE == null);
        Assert.Empty(world.Entities);
    }
}
