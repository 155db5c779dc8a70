/*
 * A lazily created singleton that instantiates the win window prefab under UI Root/Camera/UI on
 * Show when no window is held, and on Hide calls Closed on the window if it still exists.
 */
using UnityEngine;

public class UIWin
{
    public UIWinWindow ui;

    static UIWin m_UIWin = null;
    public static UIWin Instance
    {
        get
        {
            if (m_UIWin == null)
            {
                m_UIWin = new UIWin();
            }
            return m_UIWin;
        }
    }

    public void Show()
    {
        if (ui == null)
        {
            GameObject root = GameObject.Find("UI Root/Camera/UI");
            ui = AssetManager.Instantiate("Prefab/UI/UIWinWindow", root).GetComponent<UIWinWindow>();
        }
    }

    public void Hide()
    {
        if (ui)
        {
            ui.Closed();
        }
    }
}
