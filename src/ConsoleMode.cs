/*
 * Shows a developer console over the current mode. Enter shows the console panel and focuses its
 * input field. The Allow overrides turn off the pause menu, cooldowns, sky, entities, ship
 * controls and sound loops while it is open. Backquote or Cancel hands control back to the mode
 * that opened it, and Return runs the typed line.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsoleMode : Mode
{
    public Mode PriorMode { get; private set; }

    public ConsoleMode(WorldScript world, Mode priorMode)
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
        World.ConsolePanel.SetActive(true);
        World.ConsoleInput.Select();
        World.ConsoleInput.ActivateInputField();
    }

    public override void Exit()
    {
        base.Exit();
        World.ConsolePanel.SetActive(false);
        Cursor.visible = false;
    }

    protected override void Process()
    {
        if (Input.GetKeyDown(KeyCode.BackQuote) || Input.GetButtonDown("Cancel"))
        {
            World.ConsoleInput.Select();
            World.ConsoleInput.ActivateInputField();
            // The closing backquote keystroke can end up in the input field, so a field holding
            // only that character is emptied.
            if (World.ConsoleInput.text == "`")
                World.ConsoleInput.text = string.Empty;
            World.ActiveMode = this.PriorMode;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            string cmd = World.ConsoleInput.text;
            World.ConsoleInput.text = string.Empty;
            // The field is cleared before the command runs and refocused afterwards, so the next
            // line can be typed at once. The echo wraps the command in yellow rich-text tags.
            World.PrintConsole("> <color=yellow>{0}</color>", cmd);
            World.RunConsoleCommand(cmd);
            World.ConsoleInput.Select();
            World.ConsoleInput.ActivateInputField();
        }
    }
}
