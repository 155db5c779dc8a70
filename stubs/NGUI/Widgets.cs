// Stand-in for NGUI's widgets (UILabel, UISprite, UITexture, UISlider, UIToggle): they keep what
// the scripts set, and the host prints it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1;
    public Color color = new Color(1, 1, 1, 1);

    public float alpha
    {
        get => color.a;
        set => color.a = value;
    }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}
