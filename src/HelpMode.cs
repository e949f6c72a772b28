/*
 * Modal help screen that shows the help panel and cursor. It turns off the pause menu, console,
 * cooldowns, sky, entities, ship controls and sound loops while open. Cancel returns to the mode
 * that opened it, and Exit hides the panel and cursor again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpMode : Mode
{
    public Mode PriorMode { get; private set; }

    public HelpMode(WorldScript world, Mode priorMode)
        : base(world)
    {
        this.PriorMode = priorMode;
    }

    public override bool AllowPauseMenu => false;
    public override bool AllowConsole => false;

    public override bool AllowProcessCooldowns => false;
    public override bool AllowProcessSky => false;
    public override bool AllowProcessEntities => false;
    public override bool AllowProcessShipControls => false;
    public override bool AllowSoundLoops => false;

    public override void Enter()
    {
        base.Enter();
        Cursor.visible = true;
        World.HelpPanel.SetActive(true);
    }

    public override void Exit()
    {
        base.Exit();
        World.HelpPanel.SetActive(false);
        Cursor.visible = false;
    }

    protected override void Process()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            World.ActiveMode = this.PriorMode;
            return;
        }
    }
}
