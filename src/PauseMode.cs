/*
 * A menu mode laid over the running mode; with every Allow flag false, WorldScript skips
 * cooldowns, sky, ship and entities, and ProcessFrame mutes the ambient and engine sounds. The
 * menu is built in Init, which the base constructor calls before PriorMode is set, so the
 * callbacks read PriorMode only when they run.
 */
using UnityEngine;

/// <summary>
/// Pause menu shown over the prior mode; it freezes the world as the console does, and Resume
/// restores that same mode object.
/// </summary>
public class PauseMode : Mode
{
    /// <summary>
    /// Resume makes this same object active again, so its ModeTime goes on and its Enter runs once
    /// more.
    /// </summary>
    public Mode PriorMode { get; private set; }

    private MenuGroup pauseMenu;
    private MenuHandler menuHandler;

    public PauseMode(WorldScript world, Mode priorMode)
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

    protected override void Init()
    {
        base.Init();

        pauseMenu = new MenuGroup();
        pauseMenu.Items.Add(new MenuGroupItem { ID = "resume", Text = "Resume", Type = MenuGroupItemType.Selection, Callback = (item, action) => World.ActiveMode = this.PriorMode });
        pauseMenu.Items.Add(new MenuGroupItem { ID = "help", Text = "Help", Type = MenuGroupItemType.Selection, Callback = (item, action) => World.ActiveMode = new HelpMode(World, this) });
        pauseMenu.Items.Add(new MenuGroupItem { ID = "title", Text = "Quit to Title", Type = MenuGroupItemType.Selection, Callback = (item, action) => World.ActiveMode = new TitleMode(World) });
    }

    public override void Enter()
    {
        base.Enter();
        Cursor.visible = true;
        // A new handler is made on every Enter, including each return to this mode.
        menuHandler = new MenuHandler(World, this, World.CockpitCanvas, 40);
        menuHandler.SetActiveMenu(pauseMenu);
    }

    public override void Exit()
    {
        base.Exit();
        menuHandler.SetActiveMenu(null);
        Cursor.visible = false;
    }

    protected override void Process()
    {
        menuHandler.Process();
    }
}
