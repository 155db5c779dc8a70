/*
 * Lazily created singleton that owns one shop window. Show and ShowMyShip instantiate the
 * UIShopWindow prefab under the UI root camera the first time and reuse it afterwards.
 */
using UnityEngine;

public class UIShop
{
    private static UIShop m_UIShop = null;
    public static UIShop Instance
    {
        get
        {
            if (m_UIShop == null)
            {
                m_UIShop = new UIShop();
            }
            return m_UIShop;
        }
    }

    public UIShopWindow ui = null;

    public void Show()
    {
        if (ui == null)
        {
            GameObject newPanel = GameObject.Find("UI Root/Camera/UI");
			ui = AssetManager.Instantiate("Prefab/UI/UIShopWindow",newPanel).GetComponent<UIShopWindow>();
        }
        ui.Init();//商店的数据
		ui.PtGo();//执行商店的图跳入动画
    }

    public void ShowMyShip()
    {
        if (ui == null)
        {
            GameObject newPanel = GameObject.Find("UI Root/Camera/UI");
            ui = AssetManager.Instantiate("Prefab/UI/UIShopWindow", newPanel).GetComponent<UIShopWindow>();
        }
        ui.ShowMyShip();
    }

    public void Hide()
    {
        // Unity's bool conversion also treats a destroyed window as absent.
        if (ui)
        {
            ui.Closed();
        }
    }

}
