/*
 * Drives the title screen and the dock menu by keyboard and by mouse, reading results from
 * Play.Screen, the settings and the quit flag. Keyboard steps hold an axis for a counted number of
 * frames, so those counts decide how far a selection moves.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void PlayOpensTheGameSceneOnTheTitleMenu()
    {
        Play.Title();
        Assert.Contains("[Play]", Play.Screen);

        Play.Run("click Play", "frames 1");

        // After Play, the game scene opens in TitleMode with the music playing.
        Assert.IsType<TitleMode>(Play.World.ActiveMode);
        Assert.Contains("[Start Game]", Play.Screen);
        Assert.True(Play.World.AudioMusicTheme.isPlaying);
    }

    [Fact]
    public void TitleMenuByKeyboardTogglesInvertYAndGoesBack()
    {
        Play.Game();

        // One step down selects Options, and Submit opens it with Invert Y starting off.
        Play.Run("axis Vertical -1", "frames 1", "axis Vertical 0", "press Submit");
        Assert.Contains("[Invert Y: Off]", Play.Screen);

        // Holding right for 14 frames switches Invert Y on and writes the setting. After 12 idle
        // frames, Submit switches it back.
        Play.Run("axis Horizontal 1", "frames 14", "axis Horizontal 0", "frames 1");
        Assert.Contains("[Invert Y: On]", Play.Screen);
        Assert.True(WorldSettings.Controls.InvertY);
        Play.Run("frames 12", "press Submit", "frames 1");
        Assert.Contains("[Invert Y: Off]", Play.Screen);

        Play.Run("press Cancel");
        Assert.Contains("[Options]", Play.Screen);
        // Cancel returns to the main menu. Holding down for 15 frames reaches Quit, and Submit
        // quits.
        Play.Run("axis Vertical -1", "frames 15", "axis Vertical 0", "press Submit");
        Assert.True(Application.IsQuitting);
    }

    [Fact]
    public void TitleMenuByMouse()
    {
        Play.Game();

        Play.Run("click Options");
        // The right and left arrows each flip the setting, taking effect after one frame.
        Play.Run("click Invert Y right", "frames 1");
        Assert.Contains("[Invert Y: On]", Play.Screen);
        Play.Run("click Invert Y left", "frames 1");
        Assert.Contains("[Invert Y: Off]", Play.Screen);

        Play.Run("press Cancel", "hover Quit", "frames 1");
        // The hovered Quit is drawn with #FF and the unhovered Start Game with #BF.
        Assert.Contains("[Quit] #FF", Play.Screen);
        Assert.Contains("[Start Game] #BF", Play.Screen);
        Play.Run("click Quit");
        Assert.True(Application.IsQuitting);
    }

    [Fact]
    public void DockedLevelStaysWithinOneToSixteenCancelGoesToTitleSubmitLaunches()
    {
        WorldScript world = Play.Game();
        Play.Run("press Submit");
        Assert.IsType<DockedMode>(world.ActiveMode);

        // One frame of Vertical -1 raises the level to 02. 300 more frames stop it at 16, and
        // holding 1 for 400 frames brings it back to 1, never past either end.
        Play.Run("axis Vertical -1", "frames 1");
        Assert.Contains("launch door: 02", Play.Screen);
        Play.Run("frames 300");
        Assert.Equal(16, world.WorldLevel);
        Assert.Contains("launch door: 16", Play.Screen);
        Play.Run("axis Vertical 1", "frames 400", "axis Vertical 0");
        Assert.Equal(1, world.WorldLevel);
        Assert.Contains("launch door: 01", Play.Screen);

        // Cancel leaves the dock for TitleMode. Submit twice goes back into the dock and then out
        // through the launch sequence.
        Play.Run("press Cancel");
        Assert.IsType<TitleMode>(world.ActiveMode);
        Play.Run("press Submit", "press Submit");
        Assert.IsType<DockExitMode>(world.ActiveMode);
    }
}
