/// <summary>
/// The level being played and the enemies sunk in it.
/// </summary>
public class EnemyData
{
    public static int Level;
    public static int EnemyCount;

    /// <summary>
    /// Starts the count again and takes the day's target from the DayRefresh row of the level's day.
    /// </summary>
    public static void InitDayRefrensh()
    {
        int day = UILevelData.GetLevelById(Level).DayId;
        EnemyCount = 0;
        NewEnemy.m_Count = 0;
        foreach (DB_DayRefresh data in DatabaseManager.Instance.GetDayRefresh())
        {
            if (data.Day == day)
            {
                NewEnemy.m_daycount = data.RefreshCount;
            }
        }
    }
}
