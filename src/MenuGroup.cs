using System.Collections.Generic;

public enum MenuGroupItemType
{
    Selection,
    Selector
}

public enum MenuGroupItemAction
{
    Activate,
    Left,
    Right
}

/// <summary>
/// One menu: its items, the selected one, and the menu that Cancel goes back to.
/// </summary>
public class MenuGroup
{
    public List<MenuGroupItem> Items = new List<MenuGroupItem>();
    public int SelectedIndex;
    public MenuGroup ParentMenu;
}

/// <summary>
/// A Selection is activated; a Selector shows its Value and is changed left and right.
/// </summary>
public class MenuGroupItem
{
    public string ID;
    public string Text;
    public string Value;
    public MenuGroupItemType Type;
    public System.Action<MenuGroupItem, MenuGroupItemAction> Callback;
}
