/*
 * Drives the shop window through host commands and checks its printed labels, the saved
 * PlayerPrefs keys and the UIShopData statics. A fresh save has 0 coins and ship 0 selected;
 * pressing Space in the shop credits 10000. Ships past 0 stay locked until OpenAllLevel1 unlocks
 * them. The last test calls the price, value and level rules directly.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void OpensWithTheBattleShipSelected()
    {
        string shown = Run("shop");
        Assert.Contains("000/label: Corvette", shown);
        Assert.Contains("grid/000 on", shown);
        Assert.Contains("m_shipname: Corvette", shown);
        Assert.Contains("m_armor: 1500", shown);
        Assert.Contains("m_silderreload 1.5", shown);
        Assert.Contains("m_money: 0", shown);
        Assert.DoesNotContain("099", shown);
        // Eight ships are shown and no item with index 099 appears.
        Assert.Equal(8, GameObject.Find("ShipList").transform.childCount);
        Assert.Equal("menu", Find<AudioSource>("Main Camera").clip.name);
    }

    [Fact]
    public void SelectingAShipShowsItAndLocksItByLevel()
    {
        // Waiting 2 s lets the camera settle at ship 3's CameraPosition, within 0.1.
        string shown = Run("shop", "ship 3", "wait 2");
        UIShopWindow shop = UIShop.Instance.ui;
        Assert.Contains("003/unlock: Stage:2-Mission:5", shown);
        Assert.Contains("m_shipname: Cruiser", shown);
        // A ship locked by level shows neither buy nor battle button.
        Assert.False(shop.m_btbuyship.activeSelf || shop.m_btbattleship.activeSelf);
        Assert.True(Vector3.Distance(Camera.main.transform.position, GameObject.Find("ShipList/3/CameraPosition").transform.position) < 0.1f);
        Run("ship 0");
        Assert.True(shop.m_btbuyship.activeSelf && shop.m_btbattleship.activeSelf);
    }

    [Fact]
    public void UpgradeTakesCoinsSavesTheLevelAndReachesMax()
    {
        Assert.Contains("m_money: 10000", Run("shop", "key Space"));
        // The first armor level costs 500: 10000 becomes 9500, the next price is 1000, the bonus
        // +200, saved under ArmorLevel0.
        string shown = Run("upgrade 1");
        Assert.Contains("m_money: 9500", shown);
        Assert.Contains("1/m_armorprice: 1000", shown);
        Assert.Contains("m_armor: 1500 + 200", shown);
        Assert.Contains("m_armorlevel: LV1", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("ArmorLevel0"));
        Assert.Equal(1, UIShopData.GetShipById(0).ArmorLevel);
        Assert.Contains("1/m_armorprice: MAX", Run("upgrade 1"));
        // After the second level (1000 more, 8500 left) the button is gone and further upgrades
        // charge nothing.
        Assert.Equal("that button is not on screen", Run("upgrade 1").Trim());
        Assert.Equal(8500, UIShopData.Money);
    }

    [Fact]
    public void UpgradeAndBuyAreRefusedWithoutEnoughCoins()
    {
        Run("shop");
        DatabaseManager.Instance.OpenAllLevel1();
        // With 0 coins both the upgrade and the buy are refused: no level, no bought flag under
        // key "1", the buy button stays.
        Run("ship 1", "upgrade 2", "buy");
        Assert.Equal(0, UIShopData.Money);
        Assert.Equal(0, PlayerPrefs.GetInt("SpeedLevel1"));
        Assert.Equal(0, UIShopData.GetShipById(1).SpeedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("1"));
        Assert.True(UIShop.Instance.ui.m_btbuyship.activeSelf);
    }

    [Fact]
    public void BuyingAShipTakesItsPriceAndOwnsIt()
    {
        Run("shop", "key Space");
        DatabaseManager.Instance.OpenAllLevel1();
        // Ship 1 costs 3000: 10000 becomes 7000 and key "1" is set to 1.
        Assert.Contains("m_money: 7000", Run("ship 1", "buy"));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.False(UIShop.Instance.ui.m_btbuyship.activeSelf);
    }

    [Fact]
    public void ChoosingTheBattleShipOpensTheLevelWindow()
    {
        Run("shop");
        DatabaseManager.Instance.OpenAllLevel1();
        Run("ship 2", "battleship");
        Assert.Equal(2, PlayerPrefs.GetInt("BattleShip"));
        // The level window appears only after the 1.2 s transition, when the shop is gone.
        Assert.True(UILevel.Instance.ui == null);
        Assert.Contains("UILevelWindow(Clone)/title", Run("wait 1.2"));
        Assert.True(UIShop.Instance.ui == null);
    }

    [Fact]
    public void ScrollsClosesAndShowsTheShipsBriefly()
    {
        Run("shop", "wait 0.2");
        Transform panel = UIShop.Instance.ui.m_itemparent.transform.parent;
        Run("left");
        // Each scroll step moves the panel 6.8 units: one left gives 6.8, two rights from there
        // give -6.8.
        Assert.Equal(6.8f, panel.localPosition.x, 3);
        Run("right", "right");
        Assert.Equal(-6.8f, panel.localPosition.x, 3);
        UIShop.Instance.Hide();
        Assert.Contains("UIMenuWindow(Clone)/title", Run("wait 1.2"));
        Run("myship", "wait 1.4");
        // The shop opened by myship exists at 1.4 s and has closed by 1.5 s.
        Assert.True(UIShop.Instance.ui != null);
        Run("wait 0.1");
        Assert.True(UIShop.Instance.ui == null);
    }

    [Fact]
    public void ShopDataRules()
    {
        Run("shop");
        Assert.Equal(500, UIShopData.GetShipItemPrice(0, 1, ItemType.Armor));
        Assert.Equal(1400, UIShopData.GetShipItemPrice(0, 2, ItemType.Reload));
        // Prices are 0 past the top level and for an unknown item type.
        Assert.Equal(0, UIShopData.GetShipItemPrice(0, 3, ItemType.Armor));
        Assert.Equal(0, UIShopData.GetShipItemPrice(0, 1, 9));
        PlayerPrefs.SetInt("ReloadLevel0", 2);
        PlayerPrefs.SetInt("DamageLevel0", 1);
        // At reload level 2 the integer value is 0 while the float value is 0.4.
        Assert.Equal(0, UIShopData.GetShipItemValue(0, ItemType.Reload));
        Assert.Equal(0.4f, UIShopData.GetShipItemValueF(0, ItemType.Reload), 3);
        Assert.Equal(10, UIShopData.GetShipItemValue(0, ItemType.Damage));
        Assert.Equal(0, UIShopData.GetShipItemValue(0, ItemType.Armor));
        // Resets the saved item levels to 0.
        UIShopData.InitShipItemLevel();
        Assert.Equal(0, UIShopData.GetShipItemLevel(0, ItemType.Reload));
        PlayerPrefs.SetInt("3", 1);
        // Clears every bought flag, such as key "3".
        UIShopData.InitAllShipBuyFlag();
        Assert.Equal(0, PlayerPrefs.GetInt("3"));
        Assert.Equal(3, UIShopData.GetShipByName("Cruiser").ShipId);
        Assert.Null(UIShopData.GetShipByName("Galleon"));
        Assert.Equal(0, UIShopData.GetMaxLevelFinish());
        UIShopData.Money = 42;
        Assert.Equal(42, UIShopData.Money);
        // Level-up is refused for an unknown type and for armor already at level 2, leaving level
        // and money unchanged.
        Assert.False(UIShopData.ShipItemLevelUp(0, 9));
        PlayerPrefs.SetInt("ArmorLevel0", 2);
        Assert.False(UIShopData.ShipItemLevelUp(0, ItemType.Armor));
        Assert.Equal(2, UIShopData.GetShipItemLevel(0, ItemType.Armor));
        Assert.Equal(42, UIShopData.Money);
    }
}
