/*
 * Automatic descent. Each frame it steers nose and wings toward level, holds a small forward speed
 * and sets downward thrust by ground distance. It hands over to LandedMode at 0.5 or below, or to
 * ManualMode on Land/Launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandingMode : AtmosphereMode
{
    public LandingMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Process()
    {
        base.Process();

        World.InputVelocityEnabled = true;

        Vector3 cockpitForwardVec = World.PrimaryCamera.transform.position + World.PrimaryCamera.transform.forward;
        Vector3 cockpitRightVec = World.PrimaryCamera.transform.position + World.PrimaryCamera.transform.right;

        // Forward and right are unit vectors, so these are just their Y parts. A raised nose gives
        // +0.4 pitch and a raised right wing -0.4 roll; an exactly level axis leaves that input
        // unchanged.
        float vFwd = cockpitForwardVec.y - World.PrimaryCamera.transform.position.y;
        float vRgt = cockpitRightVec.y - World.PrimaryCamera.transform.position.y;

        if (vFwd > 0)
            World.InputPitch = 0.4f;
        else if (vFwd < 0)
            World.InputPitch = -0.4f;

        if (vRgt > 0)
            World.InputRoll = -0.4f;
        else if (vRgt < 0)
            World.InputRoll = 0.4f;

        World.InputVelocity = 0.1f;
        // Descent slows in steps as the ground nears: a distance of 3.5 gives -2 and 0.8 gives
        // -0.25.
        if (World.GroundDistance > 5)
            World.InputVerticalThrust = -3;
        else if (World.GroundDistance > 4)
            World.InputVerticalThrust = -2.5f;
        else if (World.GroundDistance > 3)
            World.InputVerticalThrust = -2;
        else if (World.GroundDistance > 2)
            World.InputVerticalThrust = -1;
        else if (World.GroundDistance > 1)
            World.InputVerticalThrust = -0.5f;
        else
            World.InputVerticalThrust = -0.25f;

        if (Input.GetButtonDown("Land/Launch"))
        {
            World.ActiveMode = new ManualMode(World);
            World.ShowGoodMessage("Landing Aborted");
        }

        // This check runs after the abort, so if both happen in one frame LandedMode is the mode
        // left set.
        if (World.GroundDistance <= 0.5f)
        {
            World.ActiveMode = new LandedMode(World);
            World.ShowGoodMessage("Landed");
            World.JitterShip(1);
        }
    }
}
