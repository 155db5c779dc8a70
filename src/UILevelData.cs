/// <summary>
/// Level rows from the game database.
/// </summary>
public class UILevelData
{
    /// <summary>
    /// The Level row with that Id, or null.
    /// </summary>
    public static DB_Level GetLevelById(int id)
    {
        foreach (DB_Level data in DatabaseManager.Instance.GetLevel())
        {
            if (data.Id == id)
            {
                return data;
            }
        }
        return null;
    }

    public static int GetLevelMoney(int id)
    {
        return GetLevelById(id).RewardMoney;
    }

    public static int GetLevelStar(int id)
    {
        return GetLevelById(id).Finish;
    }

    //当前关卡的星级
    public static void UpdateLevel(int star)
    {
        DatabaseManager.Instance.UpdateLevel(star, EnemyData.Level);
    }

    public static int GetMaxFinish()
    {
        return DatabaseManager.Instance.GetMaxFinishLevel();
    }
}
