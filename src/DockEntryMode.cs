/*
 * Scripted return into the launch tunnel at the end of a level. Init clears entities, puts the
 * camera at x = 105 facing -X and opens the launch doors, and Enter zeroes every steering input
 * and active rate. Each frame Process sweeps the tunnel lights, fades the cockpit overlay and
 * ambient sound, and sets speed from the camera's x position. At x = -4 the doors shut, the view
 * turns round, the level number goes up and DockedMode takes over.
 */
using UnityEngine;
using UnityEngine.UI;

public class DockEntryMode : NonAtmosphereMode
{
    public DockEntryMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Init()
    {
        base.Init();

        World.ClearEntities();
        World.PrimaryCamera.transform.position = new Vector3(105, -50, 0);
        World.PrimaryCamera.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
        World.LaunchDoorUpper.transform.localPosition = new Vector3(0, 1.484219f, 0);
        World.LaunchDoorLower.transform.localPosition = new Vector3(0, -1.484219f, 0);
    }

    public override void Enter()
    {
        base.Enter();

        World.InputVelocity = 0;
        World.InputRoll = 0;
        World.InputPitch = 0;
        World.InputYaw = 0;
        World.InputLateralThrust = 0;
        World.InputVerticalThrust = 0;
        World.ShipActiveRoll = 0;
        World.ShipActivePitch = 0;
        World.ShipActiveYaw = 0;
        World.ShipActiveLateralThrust = 0;
        World.ShipActiveVerticalThrust = 0;
    }

    protected override void Process()
    {
        base.Process();

        // Launch tunnel lights sweeping animation
        if (World.Cooldown(ref World.LaunchTunnelLightChangeCooldown))
        {
            World.LaunchTunnelLightChangeCooldown = 0.1f;
            // The lit bit moves one place down the tunnel: 32, 16, 8, 4, 2, 1. The 0 that follows
            // is replaced by 32 before the lights update, so it is never shown.
            World.LaunchTunnelLightState >>= 1;
            if (World.LaunchTunnelLightState <= 0)
                World.LaunchTunnelLightState = 32;
            World.LaunchTunnelLightsHandler.UpdateLights();
        }

        if (this.ModeTime <= 2)
        {
            // Over the first two seconds the sky-coloured overlay fades out and the ambient loop
            // fades down together; at ModeTime 1 both are at 0.5.
            World.CockpitViewOverlay.GetComponent<Renderer>().material.color = new Color(World.SkyColor.r, World.SkyColor.g, World.SkyColor.b, Mathf.Clamp((2 - this.ModeTime) / 2, 0, 1));
            World.SetAudioAmbientVolume(1 - this.ModeTime / 2);
        }
        else
        {
            World.CockpitViewOverlay.GetComponent<Renderer>().material.color = new Color(World.SkyColor.r, World.SkyColor.g, World.SkyColor.b, 0);
            World.SetAudioAmbientVolume(0);
        }

        World.InputVelocityEnabled = true;

        // At x = -4 the camera is pinned with speed zero and turns at 90 degrees per second until
        // forward.x reaches 0.99. That is the +X pose DockedMode.Enter also sets, and only then is
        // the level completed.
        if (World.PrimaryCamera.transform.position.x <= -4)
        {
            World.LaunchDoorUpper.transform.localPosition = new Vector3(0, 0, 0);
            World.LaunchDoorLower.transform.localPosition = new Vector3(0, 0, 0);
            World.InputVelocityEnabled = false;
            World.InputVelocity = 0;
            World.PrimaryCamera.transform.position = new Vector3(-4, -50, 0);
            if (World.PrimaryCamera.transform.forward.x < 0.99f)
                World.PrimaryCamera.transform.Rotate(new Vector3(0, 90 * Time.deltaTime, 0));
            else
            {
                World.ShowGoodMessage("Level " + World.WorldLevel.ToString("d2") + " Completed!");
                World.WorldLevel++;
                World.LaunchDoorLevelNum.GetComponent<TextMesh>().text = World.WorldLevel.ToString("d2");
                World.ActiveMode = new DockedMode(World);
            }
        }
        else if (World.PrimaryCamera.transform.position.x > 80)
        {
            World.InputVelocity = Mathf.Lerp(World.ShipMaxSpeed * 2, World.ShipMaxSpeed * 2, (World.PrimaryCamera.transform.position.x - 80) / 25);
        }
        else if (World.PrimaryCamera.transform.position.x < 5)
        {
            // Speed slows from twice max speed at x = 5 to ShipMinSpeed at x = -4. At x = 0.5 the
            // blend factor is 4.5 / 9 = 0.5.
            World.InputVelocity = Mathf.Lerp(World.ShipMinSpeed, World.ShipMaxSpeed * 2, (World.PrimaryCamera.transform.position.x + 4) / 9);
        }
        else
        {
            World.InputVelocity = World.ShipMaxSpeed * 2;
        }
        World.ShipVelocity = World.InputVelocity;
    }

    protected override void ProcessAudio()
    {
        World.SetAudioShipEngine(World.ShipVelocity / World.ShipMaxSpeed * 0.75f, World.ShipVelocity * 0.15f);
    }
}
