/*
 * Each frame the mode clears roll and thrust, hands over to DockEntryMode outside the atmosphere,
 * crashes the ship at the ground, and otherwise reads steering, throttle, Fire and Land/Launch.
 */
using UnityEngine;

/// <summary>
/// Flight under the player's control.
/// </summary>
public class ManualMode : AtmosphereMode
{
    public ManualMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Process()
    {
        base.Process();

        World.InputVelocityEnabled = true;
        World.InputRoll = 0;
        World.InputLateralThrust = 0;
        World.InputVerticalThrust = 0;

        if (!World.IsInAtmosphere())
        {
            World.ActiveMode = new DockEntryMode(World);
            return;
        }

        // ShipCrashed makes the crash happen once; ProcessShip keeps the ship at or above the
        // terrain, so the distance reaches 0 rather than going below it.
        if (!World.ShipCrashed && World.GroundDistance <= 0)
        {
            World.ShipCrashed = true;
            World.ClearShipMovement();
            World.DestroyShip("Ship Crashed");
        }

        // A destroyed ship takes no controls.
        if (World.ShipDestroyed)
            return;

        World.InputYaw = Input.GetAxis("Horizontal");
        World.InputPitch = WorldSettings.Controls.InvertY ? -Input.GetAxis("Vertical") : Input.GetAxis("Vertical");
        // At full throttle with 1/60 s frames, the target rises by 8/60, about 0.13, per frame, so
        // going from 2 to 8 takes 0.75 s.
        World.InputVelocity = Mathf.Clamp(World.InputVelocity + Input.GetAxis("Throttle") * World.ShipMaxSpeed * Time.deltaTime, World.ShipMinSpeed, World.ShipMaxSpeed);

        if (Input.GetButtonDown("Fire"))
        {
            World.CreateEntity(World.PrefabLaserBolt, World.PrimaryCamera.transform.position, World.PrimaryCamera.transform.rotation);
        }
        else if (Input.GetButtonDown("Land/Launch"))
        {
            World.ShowGoodMessage("Landing");
            World.ActiveMode = new LandingMode(World);
        }
    }
}
