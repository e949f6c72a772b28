/*
 * Builds and drives an on-screen menu for a Mode. SetActiveMenu turns each MenuGroup item into a
 * Text object made from the world's prefab on the given canvas. Process runs each frame: it
 * refreshes labels, reads each object's MenuItemEvent flags, then keyboard or controller input,
 * and recolours the selection. What an item does lives in its Callback, which receives Activate,
 * Left or Right.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuHandler
{
    public WorldScript World { get; private set; }
    public Mode Mode { get; private set; }
    public Canvas Canvas { get; private set; }
    public float InitialY { get; private set; }

    public MenuGroup ActiveMenu { get; private set; }

    /// <summary>
    /// Entry i is the text object for item i. UpdateMenuText and Process rely on this, so the list
    /// is rebuilt only through SetActiveMenu.
    /// </summary>
    private List<GameObject> menuObjects = new List<GameObject>();
    /// <summary>
    /// Set to 0.2 after each keyboard step and passed to World.Cooldown every Process. Further
    /// steps wait until World.IsCool accepts it.
    /// </summary>
    private float menuSelectionChangeCooldown = 0;

    public MenuHandler(WorldScript world, Mode mode, Canvas canvas, float initialY)
    {
        World = world;
        Mode = mode;
        Canvas = canvas;
        InitialY = initialY;
    }

    public void Clear()
    {
        foreach (GameObject obj in menuObjects)
            Object.Destroy(obj);
        menuObjects.Clear();
    }

    /// <summary>
    /// The old objects are always torn down first; passing null leaves nothing shown and makes
    /// Process do nothing. Items are laid out downward from InitialY, 20 units apart, so the third
    /// sits at InitialY - 40.
    /// </summary>
    public void SetActiveMenu(MenuGroup menu)
    {
        Clear();
        this.ActiveMenu = menu;
        if (menu != null)
        {
            float x = 0;
            float y = InitialY;

            for (int i = 0; i < this.ActiveMenu.Items.Count; i++)
            {
                MenuGroupItem item = this.ActiveMenu.Items[i];
                Transform t = Object.Instantiate(World.PrefabMenuItem, Canvas.transform);
                Text txt = t.GetComponent<Text>();
                RectTransform rect = t.GetComponent<RectTransform>();

                txt.text = item.Text;
                rect.localPosition = new Vector3(x, y, 0);

                menuObjects.Add(t.gameObject);

                y -= 20;
            }

            UpdateMenuText();
        }
    }

    void UpdateMenuText()
    {
        for (int i = 0; i < this.ActiveMenu.Items.Count; i++)
        {
            MenuGroupItem item = ActiveMenu.Items[i];
            GameObject obj = menuObjects[i];
            // An item with a Value shows it after a colon, for example "Text: On". Labels refresh
            // every Process, so values changed by callbacks appear at once.
            obj.GetComponent<Text>().text = item.Text + (item.Value != null ? ": " + item.Value : string.Empty);
        }
    }

    public void Process()
    {
        if (ActiveMenu != null)
        {
            UpdateMenuText();

            // Mouse movement and events

            for (int i = 0; i < this.ActiveMenu.Items.Count; i++)
            {
                MenuGroupItem item = this.ActiveMenu.Items[i];
                GameObject obj = menuObjects[i];
                MenuItemEvent mie = obj.GetComponent<MenuItemEvent>();

                // Check if item was clicked
                if (mie.Clicked)
                {
                    if (item.Type == MenuGroupItemType.Selection)
                    {
                        Debug.Log(string.Format("Menu activate '{0}' with mouse", item.ID));
                        World.AudioMenuMove.Play();
                        item.Callback(item, MenuGroupItemAction.Activate);
                    }
                    else if (item.Type == MenuGroupItemType.Selector)
                    {
                        if (mie.ClickLeft)
                        {
                            Debug.Log(string.Format("Menu select-left '{0}' with mouse", item.ID));
                            World.AudioMenuDown.Play();
                            item.Callback(item, MenuGroupItemAction.Left);
                        }
                        else if (mie.ClickRight)
                        {
                            Debug.Log(string.Format("Menu select-right '{0}' with mouse", item.ID));
                            World.AudioMenuUp.Play();
                            item.Callback(item, MenuGroupItemAction.Right);
                        }
                    }
                    mie.ClearClick();
                    return;
                }

                // Check if item was hovered-over
                if (mie.Hover)
                {
                    if (i != this.ActiveMenu.SelectedIndex)
                    {
                        this.ActiveMenu.SelectedIndex = i;
                        World.AudioMenuMove.Play();
                    }
                    mie.Hover = false;
                }
            }

            World.Cooldown(ref menuSelectionChangeCooldown);

            // Check for keyboard controls
            if (World.IsCool(menuSelectionChangeCooldown) && Input.GetAxis("Vertical") > 0.25f)
            {
                if (this.ActiveMenu.SelectedIndex > 0)
                {
                    this.ActiveMenu.SelectedIndex--;
                    menuSelectionChangeCooldown = 0.2f;
                    World.AudioMenuUp.Play();
                }
            }
            else if (World.IsCool(menuSelectionChangeCooldown) && Input.GetAxis("Vertical") < -0.25f)
            {
                if (this.ActiveMenu.SelectedIndex < this.ActiveMenu.Items.Count - 1)
                {
                    this.ActiveMenu.SelectedIndex++;
                    menuSelectionChangeCooldown = 0.2f;
                    World.AudioMenuDown.Play();
                }
            }
            else if (World.IsCool(menuSelectionChangeCooldown) && Input.GetAxis("Horizontal") > 0.25f)
            {
                // Left and right affect only Selector items and set no cooldown otherwise.
                MenuGroupItem item = this.ActiveMenu.Items[this.ActiveMenu.SelectedIndex];
                if (item.Type == MenuGroupItemType.Selector)
                {
                    Debug.Log(string.Format("Menu select-right '{0}'", item.ID));
                    menuSelectionChangeCooldown = 0.2f;
                    World.AudioMenuUp.Play();
                    item.Callback(item, MenuGroupItemAction.Right);
                }
            }
            else if (World.IsCool(menuSelectionChangeCooldown) && Input.GetAxis("Horizontal") < -0.25f)
            {
                MenuGroupItem item = this.ActiveMenu.Items[this.ActiveMenu.SelectedIndex];
                if (item.Type == MenuGroupItemType.Selector)
                {
                    Debug.Log(string.Format("Menu select-left '{0}'", item.ID));
                    menuSelectionChangeCooldown = 0.2f;
                    World.AudioMenuDown.Play();
                    item.Callback(item, MenuGroupItemAction.Left);
                }
            }
            else if (Input.GetButtonDown("Submit"))
            {
                MenuGroupItem item = this.ActiveMenu.Items[this.ActiveMenu.SelectedIndex];
                if (item.Type == MenuGroupItemType.Selection)
                {
                    Debug.Log(string.Format("Menu activate '{0}'", item.ID));
                    World.AudioMenuMove.Play();
                    item.Callback(item, MenuGroupItemAction.Activate);
                }
                else if (item.Type == MenuGroupItemType.Selector)
                {
                    Debug.Log(string.Format("Menu activate '{0}'", item.ID));
                    World.AudioMenuUp.Play();
                    item.Callback(item, MenuGroupItemAction.Right);
                }
                return;
            }
            else if (Input.GetButtonDown("Cancel"))
            {
                // Cancel backs out only when there is a parent menu, rebuilding the text objects;
                // on a top-level menu it falls through to recolouring.
                if (this.ActiveMenu.ParentMenu != null)
                {
                    World.AudioMenuMove.Play();
                    SetActiveMenu(this.ActiveMenu.ParentMenu);
                    return;
                }
            }

            for (int i = 0; i < this.ActiveMenu.Items.Count; i++)
            {
                MenuGroupItem item = this.ActiveMenu.Items[i];
                GameObject obj = menuObjects[i];
                Text text = obj.GetComponent<Text>();

                // The selected item blinks between two orange shades through World.IsBlink, and
                // all others are grey.
                if (i == this.ActiveMenu.SelectedIndex)
                {
                    text.color = World.IsBlink(4, 0.5f) ? new Color(1, 0.5f, 0) : new Color(1, 0.75f, 0.25f);
                }
                else
                {
                    text.color = new Color(0.75f, 0.75f, 0.75f);
                }
            }
        }
    }
}
