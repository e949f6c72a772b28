/*
 * Follows a level from the dock into flight and back. One test runs the launch sequence through
 * dock exit, level entry and manual control; the other climbs out of the atmosphere, which docks
 * the ship and advances the level.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchLightsDoorsShieldsLevelThenManualControl()
    {
        WorldScript world = Play.Game();
        // From the title, Submit enters the dock, a one-frame Vertical -1 steps the launch door
        // up, and Submit launches. The level is populated with 4 turrets and 3 pilot markers.
        Play.Run("press Submit", "axis Vertical -1", "frames 1", "axis Vertical 0", "press Submit");
        Assert.IsType<DockExitMode>(world.ActiveMode);
        Assert.Equal(4, Play.Count<EntityTurretScript>());
        Assert.Equal(3, Play.Count<EntityPilotMarkerScript>());
        Assert.True(world.ShipSystemsOn);

        Play.Run("frames 20");
        // Each tunnel light is on exactly when its bit is set in LaunchTunnelLightState; for
        // example, a state of 5 lights lamps 0 and 2.
        for (int i = 0; i < world.LaunchTunnelLights.Length; i++)
            Assert.Equal((world.LaunchTunnelLightState & (1 << i)) != 0, world.LaunchTunnelLights[i].activeSelf);
        // Once the mode has run past 4 seconds, shields are full and the doors stand open at y
        // ±1.5, checked to one decimal.
        Play.Until(() => world.ActiveMode.ModeTime > 4, 300);
        Assert.Equal(world.ShipMaxShields, world.ShipShields);
        Assert.Equal(1.5f, world.LaunchDoorUpper.transform.localPosition.y, 1);
        Assert.Equal(-1.5f, world.LaunchDoorLower.transform.localPosition.y, 1);

        Play.Until(() => world.ActiveMode is LevelEntryMode, 1500);
        Assert.True(world.IsInAtmosphere());
        Play.Until(() => world.ActiveMode is ManualMode, 200);
        Assert.Contains("[Manual Control]", Play.Screen);
        // By the time manual control begins, the cockpit overlay has faded to alpha 0.
        Assert.Equal(0, world.CockpitViewOverlay.GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void ClimbingOutOfTheAtmosphereCompletesTheLevelInTheDock()
    {
        WorldScript world = Play.Flying();

        // Vertical -1 held for 180 frames pitches the nose up to climb out. Entering DockEntryMode
        // clears all entities.
        Play.Run("axis Vertical -1", "frames 180", "axis Vertical 0");
        Play.Until(() => world.ActiveMode is DockEntryMode, 600);
        Assert.Empty(world.Entities);

        Play.Until(() => world.ActiveMode is DockedMode, 3000);
        Assert.Contains("[Level 01 Completed!]", Play.Screen);
        // Docking completes level 1, sets WorldLevel to 2, shows door 02 and leaves the camera at
        // x -4 facing along +x.
        Assert.Equal(2, world.WorldLevel);
        Assert.Contains("launch door: 02", Play.Screen);
        Assert.Equal(-4, world.PrimaryCamera.transform.position.x, 2);
        Assert.True(world.PrimaryCamera.transform.forward.x > 0.99f);
    }
}
