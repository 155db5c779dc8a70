/// <summary>
/// Lazy singleton whose Show creates the pause window prefab once.
/// </summary>
public class UIPause : UIWindowOnce<UIPause>
{
    public UIPause() : base("Prefab/UI/UIPauseWindow")
    {
    }
}
