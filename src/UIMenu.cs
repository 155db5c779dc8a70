/// <summary>
/// Lazy singleton whose Show creates the menu window prefab once.
/// </summary>
public class UIMenu : UIWindowOnce<UIMenu>
{
    public UIMenu() : base("Prefab/UI/UIMenuWindow")
    {
    }
}
