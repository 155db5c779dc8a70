using UnityEngine;

/// <summary>
/// On the menu scene's "Main Camera". m_data holds the bundled game database, and m_debug shows
/// which branch of DatabaseManager.Initialize ran.
/// </summary>
public class MainLogic : MonoBehaviour
{
    public UILabel m_debug;
    public TextAsset m_data;
}
