using UnityEngine;

/// <summary>
/// Arrival in the atmosphere: the ship flies level high over the level while the sky-coloured
/// overlay clears, then manual control begins.
/// </summary>
public class LevelEntryMode : AtmosphereMode
{
    public LevelEntryMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Init()
    {
        base.Init();

        World.PrimaryCamera.transform.position = new Vector3(0, WorldScript.AtmosphereHeight - 20, 0);
        World.PrimaryCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        World.ShipSystemsOn = true;
        World.InputVelocityEnabled = true;
        World.InputVelocity = World.ShipMinSpeed;
        World.ShipVelocity = World.ShipMinSpeed;
    }

    protected override void Process()
    {
        base.Process();

        // The overlay fades from full to clear over the first 2 seconds.
        World.CockpitViewOverlay.GetComponent<Renderer>().material.color = new Color(World.SkyColor.r, World.SkyColor.g, World.SkyColor.b, Mathf.Clamp((2 - this.ModeTime) / 2, 0, 1));

        if (this.ModeTime > 2)
        {
            World.ShowGoodMessage("Manual Control");
            World.ActiveMode = new ManualMode(World);
        }
    }
}
