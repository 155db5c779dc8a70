using UnityEngine;

public class NewEnemy : MonoBehaviour
{
    /// <summary>
    /// Enemies sunk today, and the day's target.
    /// </summary>
    public static int m_Count;
    public static int m_daycount;
}
