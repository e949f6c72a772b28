/*
 * The player chooses the starting level here while parked in the launch tunnel. Enter sets the
 * dock camera pose, clears the level and ship movement, shuts the doors and zeroes shields.
 * Process maps the Vertical axis to the level number, Submit to launch and Cancel to the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class DockedMode : NonAtmosphereMode
{
    public DockedMode(WorldScript world)
    : base(world)
    {
    }

    public override bool AllowPauseMenu => false;
    public override bool AllowConsole => false;

    public override void Enter()
    {
        base.Enter();

        World.PrimaryCamera.transform.position = new Vector3(-4, -50, 0);
        World.PrimaryCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        World.ClearLevel();
        World.ClearShipMovement();
        World.LaunchDoorUpper.transform.localPosition = new Vector3(0, 0, 0);
        World.LaunchDoorLower.transform.localPosition = new Vector3(0, 0, 0);
        World.ShipShields = 0;
    }

    protected override void Process()
    {
        base.Process();

        // Pushing Vertical below -0.25 raises the level and above 0.25 lowers it, kept within 1 to
        // 16. The 0.2 cooldown set after each step stops a held stick from changing the level
        // every frame.
        if (World.IsCool(World.LaunchDoorLevelChangeCooldown) && Input.GetAxis("Vertical") < -0.25f)
        {
            if (World.WorldLevel < 16)
            {
                World.WorldLevel++;
                World.LaunchDoorLevelNum.GetComponent<TextMesh>().text = World.WorldLevel.ToString("d2");
                World.LaunchDoorLevelChangeCooldown = 0.2f;
                World.AudioMenuUp.Play();
            }
        }
        else if (World.IsCool(World.LaunchDoorLevelChangeCooldown) && Input.GetAxis("Vertical") > 0.25f)
        {
            if (World.WorldLevel > 1)
            {
                World.WorldLevel--;
                World.LaunchDoorLevelNum.GetComponent<TextMesh>().text = World.WorldLevel.ToString("d2");
                World.LaunchDoorLevelChangeCooldown = 0.2f;
                World.AudioMenuDown.Play();
            }
        }
        else if (Input.GetButtonDown("Submit"))
        {
            World.ActiveMode = new DockExitMode(World);
        }
        else if (Input.GetButtonDown("Cancel"))
        {
            World.ActiveMode = new TitleMode(World);
        }
    }

    protected override void ProcessAudio()
    {
        World.SetAudioAmbientVolume(0);
        World.SetAudioShipEngine(0, 1);
    }
}
