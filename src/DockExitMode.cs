/*
 * Scripted launch out of the dock into a new level. Init puts the camera in the docked pose with
 * the doors shut, clears and prepares the level, and starts the systems-on sound. Process sweeps
 * the tunnel lights, charges shields and opens the doors, then speeds the camera along +X. Past x
 * = 80 the camera sinks and the ambient sound fades in until LevelEntryMode takes over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DockExitMode : NonAtmosphereMode
{
    /// <summary>
    /// Limits the door sound to one play, although the opening window spans many frames.
    /// </summary>
    private bool launchDoorSoundPlayed;

    public DockExitMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Init()
    {
        base.Init();

        World.PrimaryCamera.transform.position = new Vector3(-4, -50, 0);
        World.PrimaryCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        World.LaunchDoorUpper.transform.localPosition = new Vector3(0, 0, 0);
        World.LaunchDoorLower.transform.localPosition = new Vector3(0, 0, 0);
        World.ClearLevel();
        World.ClearShipMovement();
        World.PrepareLevel();
        World.AudioShipSystemsOn.Play();
        World.AudioMusicTheme.Stop();
    }

    public override void Enter()
    {
        base.Enter();
    }

    protected override void Process()
    {
        base.Process();

        // Launch tunnel lights sweeping animation
        if (World.Cooldown(ref World.LaunchTunnelLightChangeCooldown))
        {
            World.LaunchTunnelLightChangeCooldown = 0.1f;
            World.LaunchTunnelLightState <<= 1;
            // The lit bit moves the opposite way to docking. With five tunnel lights the states
            // run 1, 2, 4, 8, 16, 32, and 64 wraps back to 1.
            if (World.LaunchTunnelLightState > (1 << World.LaunchTunnelLights.Length))
                World.LaunchTunnelLightState = 1;
            World.LaunchTunnelLightsHandler.UpdateLights();
        }

        World.SunLight.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
        // Shields charge linearly over two seconds and are half full at ModeTime 1.
        World.ShipShields = World.ShipMaxShields * Mathf.Clamp(this.ModeTime / 2, 0, 1);
        if (this.ModeTime > 0.5f && this.ModeTime < 3.5f)
        {
            if (!launchDoorSoundPlayed)
            {
                World.AudioLaunchDoorsOpen.Play();
                launchDoorSoundPlayed = true;
            }
            // The doors move 0.5 units per second for the three seconds between 0.5 and 3.5, about
            // 1.5 units each.
            World.LaunchDoorUpper.transform.Translate(0, Time.deltaTime * 0.5f, 0);
            World.LaunchDoorLower.transform.Translate(0, -Time.deltaTime * 0.5f, 0);
        }

        if (World.PrimaryCamera.transform.position.x >= 80)
        {
            World.PrimaryCamera.transform.position += new Vector3(0, Time.deltaTime * -2, 0);
            World.SkyboxCamera.transform.Rotate(new Vector3(Time.deltaTime * 2, 0, 0));
            // Ambient volume is the drop below y = -50 divided by 20, so y = -60 gives 0.5 and
            // engine volume 0.375. The switch at -70 comes ten seconds into the descent.
            World.SetAudioAmbientVolume(Mathf.Abs(World.PrimaryCamera.transform.position.y + 50) / 20);
            World.SetAudioShipEngine(0.75f - World.AudioAmbient.volume * 0.75f, World.AudioShipEngineNoise.pitch);
            if (World.PrimaryCamera.transform.position.y <= -70)
            {
                World.ActiveMode = new LevelEntryMode(World);
            }
            World.JitterShip(0.015f);
        }
        else
        {
            if (this.ModeTime > 5)
            {
                // After five seconds speed rises by 40 per second, for example 40 at ModeTime 6,
                // capped at 3.75 times ShipMaxSpeed.
                float v = Mathf.Min(World.ShipMaxSpeed / 2 + World.ShipMaxSpeed * 3.25f, (this.ModeTime - 5) * 40);
                World.SetAudioShipEngine(0.75f, v * 0.15f);
                World.PrimaryCamera.transform.position += new Vector3(Time.deltaTime * v, 0, 0);
                World.JitterShip(0.025f);
            }
        }
    }

    protected override void ProcessAudio()
    {
        // Handled in Process()
    }
}
