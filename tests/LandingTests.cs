/*
 * Covers the landing cycle: the approach and its abort, the rules that block the airlock, systems
 * and launch while landed, and a pilot rescue followed by a launch. Landed is the shared setup: it
 * places the ship 8 units up, pitched -20 and rolled 10, presses Land/Launch, checks that
 * LandingMode started and waits up to 600 frames for LandedMode. Every message is checked as text
 * in Play.Screen.
 */
using UnityEngine;
using Xunit;

public class LandingTests
{
    static WorldScript Landed()
    {
        WorldScript world = Play.Flying();
        world.ClearEntities();
        Play.PlaceShip(new Vector3(0, 8, 0), new Vector3(-20, 90, 10));
        Play.Run("press Land/Launch");
        Assert.IsType<LandingMode>(world.ActiveMode);
        Play.Until(() => world.ActiveMode is LandedMode, 600);
        return world;
    }

    [Fact]
    public void LandingLevelsTheShipAndCanBeAborted()
    {
        WorldScript world = Play.Flying();
        Play.PlaceShip(new Vector3(0, 20, 0), new Vector3(0, 90, 0));
        // Thirty frames into a landing from height 20, the ship must have descended. A second
        // press aborts back to ManualMode.
        Play.Run("press Land/Launch", "frames 30");
        Assert.True(world.PrimaryCamera.transform.position.y < 20);
        Play.Run("press Land/Launch");
        Assert.IsType<ManualMode>(world.ActiveMode);
        Assert.Contains("[Landing Aborted]", Play.Screen);

        world = Landed();
        Assert.Contains("[Landed]", Play.Screen);
        // After Landed, the ship sits within half a unit of the ground.
        Assert.InRange(world.GroundDistance, 0, 0.5f);
        // On the ground only yaw and pitch respond: the landed ship does not go on rolling.
        Play.Run("frames 120");
        // The roll of 10 set in Landed must not come back: forward and right both stay within 0.1
        // of level after 120 frames.
        Assert.InRange(world.PrimaryCamera.transform.forward.y, -0.1f, 0.1f);
        Assert.InRange(world.PrimaryCamera.transform.right.y, -0.1f, 0.1f);
    }

    [Fact]
    public void LandedRefusesSystemsWithTheAirlockOpenAndTheAirlockOrLaunchWithSystemsWrong()
    {
        WorldScript world = Landed();

        // With systems on, the airlock refuses to open.
        Play.Run("press Airlock");
        Assert.Contains("[Systems are ON]", Play.Screen);
        Assert.False(world.ShipAirlockOpen);

        // With systems off, launch is refused. Once the airlock is opened, systems refuse to come
        // back on, and launch is refused again while the game stays in LandedMode.
        Play.Run("press Systems", "press Land/Launch");
        Assert.Contains("[Systems are off]", Play.Screen);
        Play.Run("press Airlock", "press Systems");
        Assert.Contains("[Airlock is Open]", Play.Screen);
        Assert.False(world.ShipSystemsOn);
        Play.Run("press Land/Launch");
        Assert.Contains("[Airlock is open]", Play.Screen);
        Assert.IsType<LandedMode>(world.ActiveMode);
    }

    [Fact]
    public void PilotWalksKnocksBoardsAndTheShipLaunches()
    {
        WorldScript world = Landed();
        Vector3 ship = world.PlayerPosition;
        EntityPilotMarkerScript pilot = world.CreateEntity(world.PrefabPilotMarker, new Vector3(ship.x + 3, 0, ship.z), Quaternion.identity).ObjectC.GetComponent<EntityPilotMarkerScript>();

        // The pilot marker, placed 3 units along x, stays put for 60 frames while systems are on.
        Play.Run("frames 60");
        Assert.Equal(ship.x + 3, pilot.Entity.Position.x);
        Play.Run("press Systems");
        Assert.Contains("[Systems OFF]", Play.Screen);
        // Once systems are off, the pilot walks until it is within one world unit of the ship, and
        // the knock sound plays.
        Play.Until(() => world.AudioPilotKnock.isPlaying, 300);
        Assert.True(pilot.Entity.DistanceToPlayer() < world.ToWorldUnits(1));

        // Shields are lowered by 100 so the rescue can be seen restoring them to the maximum,
        // along with 200 points and a closed airlock.
        world.ShipShields = world.ShipMaxShields - 100;
        Play.Run("press Airlock");
        Play.Until(() => world.StatPilotsRescued == 1, 300);
        Assert.Contains("[Pilot rescued!]", Play.Screen);
        Assert.Equal(world.ShipMaxShields, world.ShipShields);
        Assert.Equal(200, world.StatScore);
        Assert.False(world.ShipAirlockOpen);

        // With systems back on, Land/Launch launches the ship. Within 120 frames control is manual
        // and the ship is more than half a unit off the ground.
        Play.Run("press Systems", "press Land/Launch");
        Assert.IsType<LaunchingMode>(world.ActiveMode);
        Play.Until(() => world.ActiveMode is ManualMode, 120);
        Assert.Contains("[Manual Control]", Play.Screen);
        Assert.True(world.GroundDistance > 0.5f);
    }
}
