using UnityEngine;

/// <summary>
/// A lazily created singleton that creates its window prefab once under "UI Root/Camera/UI", like
/// UIWin; ui is null again once the window is gone.
/// </summary>
public class UIWindowOnce<T> where T : UIWindowOnce<T>, new()
{
    public GameObject ui;
    private readonly string m_path;

    static T m_instance = null;
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new T();
            }
            return m_instance;
        }
    }

    protected UIWindowOnce(string path)
    {
        m_path = path;
    }

    public void Show()
    {
        if (ui == null)
        {
            GameObject root = GameObject.Find("UI Root/Camera/UI");
            ui = AssetManager.Instantiate(m_path, root);
        }
    }
}
