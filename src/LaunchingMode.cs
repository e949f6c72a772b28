/*
 * Short lift-off after launch. It holds minimum speed and 0.5 upward thrust, and switches to
 * ManualMode once more than one unit above ground or after 1.5 seconds, whichever comes first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchingMode : AtmosphereMode
{
    private float timeTaken;

    public LaunchingMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Process()
    {
        base.Process();

        World.InputVelocityEnabled = true;
        World.InputVelocity = World.ShipMinSpeed;
        World.InputVerticalThrust = 0.5f;
        timeTaken += Time.deltaTime;

        if (World.GroundDistance > 1 || timeTaken > 1.5f)
        {
            World.ShowGoodMessage("Manual Control");
            World.ActiveMode = new ManualMode(World);
        }
    }
}
