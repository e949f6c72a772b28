/*
 * Init builds the title menu and an options menu whose ParentMenu is the title menu. Enter shows
 * the title canvas, hides the cockpit and hands the menu to a new MenuHandler, and Process passes
 * each frame to it. Only the pause menu, entities and ship controls are switched off here.
 */
using UnityEngine;

/// <summary>
/// The title screen of the game scene, with its menu on the title canvas.
/// </summary>
public class TitleMode : Mode
{
    private MenuGroup titleMenu;
    private MenuHandler menuHandler;

    public TitleMode(WorldScript world)
    : base(world)
    {
    }

    public override bool AllowPauseMenu => false;
    public override bool AllowProcessEntities => false;
    public override bool AllowProcessShipControls => false;

    protected override void Init()
    {
        base.Init();

        titleMenu = new MenuGroup();
        MenuGroup optionsMenu = new MenuGroup { ParentMenu = titleMenu };

        titleMenu.Items.Add(new MenuGroupItem { ID = "start", Text = "Start Game", Type = MenuGroupItemType.Selection, Callback = (item, action) => World.ActiveMode = new DockedMode(World) });
        // menuHandler is still null during Init; the callback reads it only when it runs, after
        // Enter has set it.
        titleMenu.Items.Add(new MenuGroupItem { ID = "options", Text = "Options", Type = MenuGroupItemType.Selection, Callback = (item, action) => menuHandler.SetActiveMenu(optionsMenu) });
        titleMenu.Items.Add(new MenuGroupItem { ID = "quit", Text = "Quit", Type = MenuGroupItemType.Selection, Callback = (item, action) => Application.Quit() });

        // Left, Right and Submit all toggle the setting.
        optionsMenu.Items.Add(new MenuGroupItem
        {
            ID = "inverty",
            Text = "Invert Y",
            Value = WorldSettings.Controls.InvertY ? "On" : "Off",
            Type = MenuGroupItemType.Selector,
            Callback = (item, action) =>
            {
                // The setting is static and ManualMode reads it every frame, so a change applies
                // at once; Value is first set from it in Init and is refreshed here.
                WorldSettings.Controls.InvertY = !WorldSettings.Controls.InvertY;
                item.Value = WorldSettings.Controls.InvertY ? "On" : "Off";
            }
        });
    }

    public override void Enter()
    {
        base.Enter();

        Cursor.visible = true;
        World.TitleCanvas.gameObject.SetActive(true);
        World.Cockpit.SetActive(false);
        World.CockpitCanvas.gameObject.SetActive(false);
        // This check keeps a return to the title from restarting the theme.
        if (!World.AudioMusicTheme.isPlaying)
            World.AudioMusicTheme.Play();

        menuHandler = new MenuHandler(World, this, World.TitleCanvas, 0);
        menuHandler.SetActiveMenu(titleMenu);
    }

    public override void Exit()
    {
        base.Exit();
        menuHandler.SetActiveMenu(null);
    }

    protected override void Process()
    {
        menuHandler.Process();
    }
}
