public class UIPlay
{
    static UIPlay m_UIPlay = null;
    public static UIPlay Instance
    {
        get
        {
            if (m_UIPlay == null)
            {
                m_UIPlay = new UIPlay();
            }
            return m_UIPlay;
        }
    }

    /// <summary>
    /// The battle HUD, set by its Start.
    /// </summary>
    public UIPlayWindow ui;
}
