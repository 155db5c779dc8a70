/*
 * Caches ship rows and part-upgrade rows from the database and combines them with per-ship part
 * levels, money and ownership flags kept in PlayerPrefs. Init must run first, because every lookup
 * reads the static caches. Lookups return 0 or null when nothing matches, and the indexer-based
 * ones throw for unknown ship ids. A part's saved level selects the row whose price and stat
 * values apply. ItemType's constants are the index that every part method switches on.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemType
{
    public const int Armor = 1;
    public const int Speed = 2;
    public const int Damage = 3;
    public const int Reload = 4;
}

public class UIShopData
{
    private static Dictionary<int, DB_Ship> m_ShipList = new Dictionary<int, DB_Ship>();
    private static List<DB_ShipItemLevel> m_ShipItemLevelList = new List<DB_ShipItemLevel>(); 

    public static void Init()
    {
        InitShipList();
        InitShipItemLevelList();
    }

    private static void InitShipList()
    {
        m_ShipList.Clear();
        List<DB_Ship> list = DatabaseManager.Instance.GetAllShip();
        foreach (DB_Ship data in list)
        {
            // Duplicate ids keep the first row the database returned.
            if (!m_ShipList.ContainsKey(data.ShipId))
            {
                m_ShipList.Add(data.ShipId, data);
            }
        }
    }

    public static DB_Ship GetShipByName(string name)
    {
        // Linear scan of the cache; returns the first match in dictionary order, or null.
        foreach (DB_Ship data in m_ShipList.Values)
        {
            if (data.ShipName == name)
            {
                return data;
            }
        }
        return null;
    }

    public static DB_Ship GetShipById(int id)
    {
        // Dictionary indexer, so an id missing from the cache, including before Init, throws
        // KeyNotFoundException.
        return m_ShipList[id];
    }

    private static void InitShipItemLevelList()
    {
        // Replaces the list reference instead of refilling it, so lists handed out earlier by
        // GetShipItemLevel keep the old rows.
        m_ShipItemLevelList = DatabaseManager.Instance.GetShipItemLevel();
    }
    //shipid:战舰Id，level:战舰部件等级，index:
    public static int GetShipItemPrice(int shipid,int level,int index)
    {
        // The first row matching both ship and level wins. An index outside ItemType falls through
        // the switch and the scan goes on, ending at 0, which ShipItemLevelUp reads as no price.
        foreach (DB_ShipItemLevel data in m_ShipItemLevelList)
        {
            if (data.ShipId == shipid && data.ItemLevel == level)
            {
				switch(index)
				{
				case ItemType.Armor:
					return data.ArmorPrice;
				case ItemType.Speed:
					return data.SpeedPrice;
				case ItemType.Damage:
					return data.DamagePrice;
				case ItemType.Reload:
					return data.ReloadPrice;
				}
            }
        }
        return 0;
    }

    public static int GetShipItemValue(int shipid, int index)
	{
        // The level comes from PlayerPrefs, so the value follows the upgrades saved there.
        int level = GetShipItemLevel(shipid, index);
        foreach (DB_ShipItemLevel data in m_ShipItemLevelList)
        {
            if (data.ShipId == shipid && data.ItemLevel == level)
            {
                // Reload is not a case here, so for it this int variant returns 0;
                // GetShipItemValueF covers all four parts.
                switch (index)
                {
                    case ItemType.Armor:
						return data.Armor;
                    case ItemType.Speed:
                        return data.Speed;
                    case ItemType.Damage:
                        return data.Damage;
                }
            }
        }
        return 0;
	}
	
	public static float GetShipItemValueF(int shipid, int index)
	{
        int level = GetShipItemLevel(shipid, index);
        foreach (DB_ShipItemLevel data in m_ShipItemLevelList)
        {
            if (data.ShipId == shipid && data.ItemLevel == level)
            {
                switch (index)
                {
                    case ItemType.Armor:
						return data.Armor;
                    case ItemType.Speed:
                        return data.Speed;
                    case ItemType.Damage:
                        return data.Damage;
					case ItemType.Reload:
						return data.Reload;
                }
            }
        }
        return 0;
	}
	
	public static int GetShipItemLevel(int shipid, int index)
    {
        int level = 0;
        switch (index)
        {
            case ItemType.Armor:
                // GetInt gives 0 for a key never written, so an unset part reads as level 0; the
                // key is the part name plus the ship id, e.g. ArmorLevel3.
                level = PlayerPrefs.GetInt("ArmorLevel" + shipid.ToString());
                break;
            case ItemType.Speed:
                level = PlayerPrefs.GetInt("SpeedLevel" + shipid.ToString());
                break;
            case ItemType.Damage:
                level = PlayerPrefs.GetInt("DamageLevel" + shipid.ToString());
                break;
            case ItemType.Reload:
                level = PlayerPrefs.GetInt("ReloadLevel" + shipid.ToString());
                break;
        }
        return level;
    }

    //战舰等级和属性初始化
    public static void InitShipItemLevel()
    {
        // Reloads the caches, then overwrites every saved part level with the database's levels,
        // discarding upgrades already saved in PlayerPrefs.
        Init();
        foreach (DB_Ship data in m_ShipList.Values)
        {
            PlayerPrefs.SetInt("ArmorLevel" + data.ShipId.ToString(), data.ArmorLevel);
            PlayerPrefs.SetInt("SpeedLevel" + data.ShipId.ToString(), data.SpeedLevel);
            PlayerPrefs.SetInt("DamageLevel" + data.ShipId.ToString(), data.DamageLevel);
            PlayerPrefs.SetInt("ReloadLevel" + data.ShipId.ToString(), data.ReloadLevel);
        }
    }

    /// <summary>
    /// Money is taken before the level is saved. A part with no row for its next level (past MAX, or
    /// an index outside ItemType) has no price and returns false.
    /// </summary>
    public static bool ShipItemLevelUp(int shipid, int index)
    {
        DB_Ship ship = m_ShipList[shipid];
		//获取战舰现在的部件等级
        int level = GetShipItemLevel(shipid, index);
		//获取战舰下一级的部件升级钱
        int price = UIShopData.GetShipItemPrice(ship.ShipId, level + 1, index);
		//返回钱跟升级钱的比较，如果钱少于升级钱，不让升级，返回false
        if (price == 0 || price > UIShopData.Money)
        {
            return false;
        }
		//否则遂更新玩家金币数量
        UIShopData.Money -= price;
		//遂更新玩家为战舰升级了
        switch (index)
        {
            case ItemType.Armor:
                PlayerPrefs.SetInt("ArmorLevel" + shipid.ToString(), level + 1);
                break;
            case ItemType.Speed:
                PlayerPrefs.SetInt("SpeedLevel" + shipid.ToString(), level + 1);
                break;
            case ItemType.Damage:
                PlayerPrefs.SetInt("DamageLevel" + shipid.ToString(), level + 1);
                break;
            case ItemType.Reload:
                PlayerPrefs.SetInt("ReloadLevel" + shipid.ToString(), level + 1);
                break;
        }
        //数据库里的部件等级也升一级，商店的价格跟着变
        DatabaseManager.Instance.ShipItemLevelUp(shipid, index);
		//返回true为升级成功
        return true;
    }

    public static Dictionary<int, DB_Ship> GetAllShip()
    {
        // Returns the live cache, so a caller's changes alter what every lookup sees.
        return m_ShipList;
    }

    public static List<DB_ShipItemLevel> GetShipItemLevel()
    {
        return m_ShipItemLevelList;
    }

    //已经打过的关卡等级，也就是当前可玩的关卡
    public static int GetMaxLevelFinish()
    {
        return DatabaseManager.Instance.GetMaxFinishLevel();
    }

    /// <summary>
    /// Read from PlayerPrefs on every access, 0 when nothing is saved; the setter writes straight
    /// through.
    /// </summary>
    public static int Money
    {
        set
        {
            PlayerPrefs.SetInt("MyMoney", value);
        }
        get
        {
            return PlayerPrefs.GetInt("MyMoney");
        }
    }

    public static bool BuyShip(int id)
    {
        // Needs money at least equal to the price; an unknown id throws from the indexer.
        int price = m_ShipList[id].Price;
        if (price > Money)
        {
            return false;
        }
        Money -= price;
        // The ownership flag is stored under the bare ship id as key, 1 for bought;
        // InitAllShipBuyFlag resets the same keys to 0.
        PlayerPrefs.SetInt(id.ToString(),1);
        return true;
    }

    //因为默认为购买的状态都是0，而应该初始化为没有购买，所以将官方提供的属性是否购买的属性初始化变为0，为没有购买状态.刚开始没有买战舰
    public static void InitAllShipBuyFlag()
    {
        foreach (int id in m_ShipList.Keys)
        {
            PlayerPrefs.SetInt(id.ToString(), 0);
        }
    }

}
