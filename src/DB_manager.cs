/*
 * Plain row classes that DatabaseManager's queries fill from the Audio, Ship, ShipItemLevel,
 * DayRefresh and Level tables. They hold data only.
 */
using UnityEngine;


public class DB_Audio
{
    public int ID { get; set; }
    public int Type { get; set; }
    /// <summary>
    /// Key in AudioManager's clip cache, while Path is the Resources path loaded for it.
    /// </summary>
    public string AudioName { get; set; }
    public string Path { get; set; }
}

public class DB_Ship
{
    public int ShipId { get; set; }
    public string ShipName { get; set; }
    public int Num { get; set; }
    public float PaoSpeed { get; set; }
    public int PaoKouNum { get; set; }
    public int Armor { get; set; }
    /// <summary>
    /// ArmorLevel, SpeedLevel, DamageLevel and ReloadLevel are each raised by one by
    /// DatabaseManager.ShipItemLevelUp for index 1 to 4.
    /// </summary>
    public int ArmorLevel { get; set; }
    public int Speed { get; set; }
    public int SpeedLevel { get; set; }
    public int Damage { get; set; }
    public int DamageLevel { get; set; }
    public float Reload { get; set; }
    public int ReloadLevel { get; set; }
    public int Bullet { get; set; }
    public int Plane { get; set; }
    public int Fish { get; set; }
    public int Missile { get; set; }
    public int God { get; set; }
    public int Price { get; set; }
    public int Level { get; set; }

    public string AssetPath { get; set; }
    public string GameAssetPath { get; set; }
}

public class DB_ShipItemLevel
{
    public int ShipId { get; set; }
    public int ItemLevel { get; set; }
    public int Armor { get; set; }
    public int ArmorPrice { get; set; }
    public int Speed { get; set; }
    public int SpeedPrice { get; set; }
    public int Damage { get; set; }
    public int DamagePrice { get; set; }
    public float Reload { get; set; }
    public int ReloadPrice { get; set; }
}

public class DB_DayRefresh
{
    public int Id { get; set; }
    public int Day { get; set; }
    public int PlaneNum { get; set; }
    public float PaoSpeed { get; set; }
    public int PaoNum { get; set; }
    public float Reload { get; set; }
    public float RefreshTime { get; set; }
    public int RefreshNum { get; set; }
    public int RefreshCount { get; set; }
    public string RefreshRule { get; set; }
    public float HealthAddition { get; set; }
    public float AttackAddition { get; set; }
	
}

public class DB_Level
{
	/// <summary>
	/// Id, not LevelId, is the key that UpdateLevel and GetMaxFinishLevel use.
	/// </summary>
	public int Id {get;set;}
	public int LevelId {get;set;}
	public int DayId{get;set;}
	public int LevelIndex{get;set;}
	/// <summary>
	/// UpdateLevel only ever raises this value. It turns -1 into 0 when the previous Id is
	/// completed, and values above 0 are the best star count, which GetMaxFinishLevel tests.
	/// </summary>
	public int Finish{get;set;}
	public int BossFlag{get;set;}
	public int RewardMoney{get;set;}
	
}
