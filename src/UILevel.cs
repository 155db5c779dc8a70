/// <summary>
/// Lazy singleton whose Show creates the level window prefab once.
/// </summary>
public class UILevel : UIWindowOnce<UILevel>
{
    public UILevel() : base("Prefab/UI/UILevelWindow")
    {
    }
}
