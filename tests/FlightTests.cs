/*
 * Drives flight through Play's scripted input lines and frame stepping. Each test starts from
 * Play.Flying with entities cleared, so only what the test creates is present. Each test moves
 * through its states in order and relies on what the earlier steps left behind: steering,
 * throttle, edge wrap, night sky and a ground crash; bolts against a turret, a saucer and the
 * ground; turret fire until the ship is destroyed and the title returns; saucer spawning, ramming
 * and crashing. Play.Until fails the test if its condition is not met within the frame limit.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void SteeringThrottleWrapSkyAndGroundContact()
    {
        WorldScript world = Play.Flying();
        world.ClearEntities();
        Transform ship = world.PrimaryCamera.transform;

        // Holding Horizontal at 1 for 60 frames must yaw the nose until forward.z drops below
        // -0.3. The axis is reset to 0 so the next step starts without turning.
        Play.Run("axis Horizontal 1", "frames 60", "axis Horizontal 0");
        Assert.True(ship.forward.z < -0.3f);
        // Vertical -1 raises the nose, so forward.y must end above 0.3.
        Play.Run("axis Vertical -1", "frames 60", "axis Vertical 0");
        Assert.True(ship.forward.y > 0.3f);
        // The throttle axis is left at 1. After 120 frames the velocity must equal ShipMaxSpeed
        // exactly, so it is clamped there and not still climbing.
        Play.Run("axis Throttle 1", "frames 120");
        Assert.Equal(world.ShipMaxSpeed, world.ShipVelocity);

        // Yaw 90 points the ship along +x, half a unit short of x 100. Within 10 frames it must
        // cross that edge and reappear between x -100 and -99, so the world wraps over a 200-unit
        // span.
        Play.PlaceShip(new Vector3(99.5f, 50, 0), new Vector3(0, 90, 0));
        Play.Run("frames 10");
        Assert.InRange(ship.position.x, -100, -99);

        // Night: the sun below the horizon darkens the sky and fog and shows the stars.
        world.SunLight.transform.rotation = Quaternion.Euler(new Vector3(-30, 0, 0));
        // One frame is enough for the sky to follow the sun. The stars become fully opaque, the
        // sky's blue drops under 0.1, and the fog and skybox material take the same blue channel.
        Play.Run("frames 1");
        Assert.Equal(1, world.StarAlpha);
        Assert.True(world.SkyColor.b < 0.1f);
        Assert.Equal(world.SkyColor.b, RenderSettings.fogColor.b);
        Assert.Equal(world.SkyColor.b, world.Skybox.GetComponent<Renderer>().material.color.b);
        Assert.True(RenderSettings.fog);

        // Three units up and pitched 60, the ship dives into the ground. Within 60 frames it must
        // register a crash, be destroyed, report it on screen and come to a stop.
        Play.PlaceShip(new Vector3(0, 3, 0), new Vector3(60, 90, 0));
        Play.Until(() => world.ShipCrashed, 60);
        Assert.True(world.ShipDestroyed);
        Assert.Contains("[Ship Crashed]", Play.Screen);
        Assert.Equal(0, world.ShipVelocity);
    }

    [Fact]
    public void BoltsDestroyATurretWithSmokeAndASaucerAndStrikeTheGround()
    {
        WorldScript world = Play.Flying();
        world.ClearEntities();
        // The ship sits half a unit above the ground, facing +x toward a turret placed 12 units
        // away.
        Play.PlaceShip(new Vector3(0, 0.5f, 0), new Vector3(0, 90, 0));
        world.CreateEntity(world.PrefabTurret, new Vector3(12, 0, 0), Quaternion.identity);

        // Nine shots three frames apart, plus ten settling frames, leave the turret alive at
        // Health 100, and the hits leave strike effects behind.
        for (int i = 0; i < 9; i++)
            Play.Run("press Fire", "frames 3");
        Play.Run("frames 10");
        Assert.Equal(100, Play.Find<EntityTurretScript>().Health);
        Assert.True(Play.Count<EntityLaserStrikeScript>() > 0);
        // The tenth shot destroys it: the turret is gone, one explosion and one smoke entity
        // remain, and 100 points are scored.
        Play.Run("press Fire", "frames 20");
        Assert.Equal(0, Play.Count<EntityTurretScript>());
        Assert.Equal(1, Play.Count<EntityExplosionScript>());
        Assert.Equal(1, Play.Count<EntityTurretSmokeScript>());
        Assert.Equal(100, world.StatScore);
        Assert.Contains("[Turret Destroyed]", Play.Screen);

        // The same procedure is repeated with ten shots against a saucer 25 units ahead at height
        // 20.
        Play.PlaceShip(new Vector3(0, 20, 0), new Vector3(0, 90, 0));
        world.CreateEntity(world.PrefabSaucer, new Vector3(25, 20, 0), Quaternion.identity);
        for (int i = 0; i < 10; i++)
            Play.Run("press Fire", "frames 3");
        Play.Run("frames 20");
        Assert.Equal(0, Play.Count<EntitySaucerScript>());
        // A score of 350 after the turret's 100 means the saucer is worth 250. The kill also
        // resets SaucerSpawnCooldown to a value from 60 to 110.
        Assert.Equal(350, world.StatScore);
        Assert.Equal(2, world.StatEnemiesDestroyed);
        Assert.InRange(world.SaucerSpawnCooldown, 60, 110);
        Assert.Contains("[Saucer Destroyed]", Play.Screen);
        Assert.Contains("Score 350  Enemies 2", Play.Screen);

        world.ClearEntities();
        // Pitch 90 points straight down from height 20. The single bolt must strike the ground
        // within 30 frames, leaving one strike and no bolt.
        Play.PlaceShip(new Vector3(0, 20, 0), new Vector3(90, 0, 0));
        Play.Run("press Fire", "frames 30");
        Assert.Equal(1, Play.Count<EntityLaserStrikeScript>());
        Assert.Equal(0, Play.Count<EntityLaserBoltScript>());
    }

    [Fact]
    public void TurretsLockOnAndFireUntilTheShipIsDestroyedThenTitle()
    {
        WorldScript world = Play.Flying();
        world.ClearEntities();
        // The ship is 5 units up and 10 units from the turret.
        Play.PlaceShip(new Vector3(0, 5, 0), new Vector3(0, 90, 0));
        EntityTurretScript turret = world.CreateEntity(world.PrefabTurret, new Vector3(10, 0, 0), Quaternion.identity).ObjectC.GetComponent<EntityTurretScript>();

        // Circling near the turret.
        Play.Run("axis Horizontal 1");
        // Firing, lock and damage are awaited in that order, each with its own frame budget.
        Play.Until(() => Play.Count<EntityLaserBeamScript>() > 0, 400);
        Play.Until(() => turret.LockLevel >= 2, 400);
        Play.Until(() => world.ShipShields < world.ShipMaxShields, 1200);
        // At the first hit, the remaining shields must be a multiple of 500.
        Assert.Equal(0, world.ShipShields % 500);

        Play.Until(() => world.ShipDestroyed, 3600);
        Assert.Equal(0, world.ShipShields);
        Assert.Contains("[Ship Destroyed]", Play.Screen);
        // Sixty frames after the ship is destroyed, the turret's lock must have dropped to 0.
        // Within 300 more frames the game returns to TitleMode with every entity removed.
        Play.Run("frames 60");
        Assert.Equal(0, turret.LockLevel);
        Play.Until(() => world.ActiveMode is TitleMode, 300);
        Assert.Empty(world.Entities);
    }

    [Fact]
    public void SaucersAppearDescendChaseRamAndCrash()
    {
        WorldScript world = Play.Flying();
        world.ClearEntities();
        Play.PlaceShip(new Vector3(0, 30, 0), new Vector3(0, 90, 0));
        // A cooldown of 0.05 lets a saucer spawn within the next few frames.
        world.SaucerSpawnCooldown = 0.05f;

        Play.Run("frames 5");
        EntitySaucerScript saucer = Play.Find<EntitySaucerScript>();
        // It appears above 80 and has sunk below 87 sixty frames later, with no second saucer
        // spawned.
        Assert.True(saucer.Entity.Position.y > 80);
        Play.Run("frames 60");
        Assert.True(saucer.Entity.Position.y < 87);
        Assert.Equal(1, Play.Count<EntitySaucerScript>());

        // Near the ship it targets the player and rams it.
        saucer.Entity.Position = world.PlayerPosition + new Vector3(8, 0, 0);
        // Eight units from the ship, within 10 frames its target x must equal the player's to 0
        // decimal places. The ram then destroys it within 300 frames, takes exactly 300 shields
        // and leaves one explosion.
        Play.Run("frames 10");
        Assert.Equal(world.PlayerPosition.x, saucer.TargetPosition.x, 0);
        Play.Until(() => Play.Count<EntitySaucerScript>() == 0, 300);
        Assert.Equal(world.ShipMaxShields - 300, world.ShipShields);
        Assert.Equal(1, Play.Count<EntityExplosionScript>());

        // A saucer that sinks to the ground crashes.
        saucer = world.CreateEntity(world.PrefabSaucer, new Vector3(-50, 0.1f, -50), Quaternion.identity).ObjectC.GetComponent<EntitySaucerScript>();
        // Created 0.1 above the ground and far from the ship, the saucer is down to Health -1
        // within 3 frames. The explosion count reaches 2 because the ram's explosion is still
        // present.
        Play.Run("frames 3");
        Assert.Equal(-1, saucer.Health);
        Assert.Equal(2, Play.Count<EntityExplosionScript>());
    }
}
