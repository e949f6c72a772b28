/*
 * Ground state of the ship in the atmosphere; it keeps speed input off and handles three buttons.
 * Systems and airlock lock each other out: systems cannot come on with the airlock open, and the
 * airlock cannot move with systems on. Launch needs systems on and the airlock closed, and then
 * LaunchingMode takes over.
 */
using UnityEngine;

public class LandedMode : AtmosphereMode
{
    public LandedMode(WorldScript world)
    : base(world)
    {
    }

    protected override void Process()
    {
        base.Process();

        World.InputVelocityEnabled = false;

        // Only one of the three buttons is acted on per frame, checked in this order.
        if (Input.GetButtonDown("Systems"))
        {
            if (!World.ShipSystemsOn && World.ShipAirlockOpen)
            {
                World.ShowBadMessage("Airlock is Open");
            }
            else
            {
                World.ShipSystemsOn = !World.ShipSystemsOn;
                if (World.ShipSystemsOn)
                {
                    World.AudioShipSystemsOn.Play();
                    World.ShowGoodMessage("Systems ON");
                }
                else
                {
                    World.AudioShipSystemsOff.Play();
                    World.ShowGoodMessage("Systems OFF");
                }
            }
        }
        else if (Input.GetButtonDown("Airlock"))
        {
            if (World.ShipSystemsOn)
            {
                World.ShowBadMessage("Systems are ON");
            }
            else
            {
                World.ShipAirlockOpen = !World.ShipAirlockOpen;
                if (World.ShipAirlockOpen)
                {
                    World.AudioShipAirlockOpen.Play();
                    World.ShowGoodMessage("Airlock Open");
                }
                else
                {
                    World.AudioShipAirlockClosed.Play();
                    World.ShowGoodMessage("Airlock Closed");
                }
            }
        }

        else if (Input.GetButtonDown("Land/Launch"))
        {
            if (World.ShipAirlockOpen)
                World.ShowBadMessage("Airlock is open");
            else if (!World.ShipSystemsOn)
                World.ShowBadMessage("Systems are off");
            else
            {
                World.ShowGoodMessage("Launching");
                World.JitterShip(1);
                World.ActiveMode = new LaunchingMode(World);
            }
        }

        // With systems on the ship can still turn in place. Horizontal drives yaw and Vertical
        // drives pitch at twice the axis value, flipped by InvertY, and roll is held at zero.
        if (World.ShipSystemsOn)
        {
            World.InputYaw = Input.GetAxis("Horizontal") * 2f;
            World.InputRoll = 0;
            World.InputPitch = (WorldSettings.Controls.InvertY ? -Input.GetAxis("Vertical") : Input.GetAxis("Vertical")) * 2f;
        }
    }
}
