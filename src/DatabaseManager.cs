/*
 * Opens the game's SQLite file through SimpleSQL and exposes typed queries and updates behind a
 * lazily created singleton. Initialize prefers a copy on external storage, writing it from
 * MainLogic.m_data when the folder exists but the file does not. Otherwise it falls back to
 * run.bytes under Application.persistentDataPath, creating that file from the same data. Every
 * query and update goes through sqlManager, so calls after Destroy, which nulls it, throw
 * NullReferenceException.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

public class DatabaseManager
{
    private static DatabaseManager mInstance;
    private SimpleSQLManager sqlManager;

    /// <summary>
    /// The constructor stores this in mInstance itself, so a direct new DatabaseManager() replaces
    /// the singleton and opens the database again.
    /// </summary>
    public DatabaseManager()
    {
        mInstance = this;
        Initialize();
    }

    public static DatabaseManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new DatabaseManager();
            }
            return mInstance;
        }
    }
 
    public void Initialize()
    {    
        sqlManager = new SimpleSQLManager();
        //第三方存储数据
        string sourceAndPath = "/sdcard/Android/data/com.AURORA.UltimateSeaBattle3D/files/run.bytes";
        string folder = "/sdcard/Android/data/com.AURORA.UltimateSeaBattle3D/files";
	
        //运行存储
        if (!File.Exists(sourceAndPath))
        {
            // Needs a GameObject named Main Camera that carries MainLogic, otherwise Find returns
            // null and Initialize throws. m_debug shows a number marking which branch ran.
            GameObject.Find("Main Camera").GetComponent<MainLogic>().m_debug.text = "1";
            //需要从本地数据库中把数据写到外存中（一般为第一次启动）
            TextAsset dataAsset = GameObject.Find("Main Camera").GetComponent<MainLogic>().m_data;
            // The copy is only written if the folder already exists. Nothing here creates the
            // folder, so without it the persistentDataPath branch is used.
            if (Directory.Exists(folder))
            {
                File.WriteAllBytes(sourceAndPath, dataAsset.bytes);
            }

        }

        // This is checked again instead of using else, so a file written just above is opened in
        // the same call.
        if (File.Exists(sourceAndPath))
        {
            GameObject.Find("Main Camera").GetComponent<MainLogic>().m_debug.text = "2";
            sqlManager.dbFileName = sourceAndPath;
            //直接链接数据库运行
            sqlManager.Initialize(false);
        }
        else
        {
            //本地
            string sourePath = Application.persistentDataPath + "/run.bytes";
 
            //本地存储
            if (!File.Exists(sourePath))
            {
                GameObject.Find("Main Camera").GetComponent<MainLogic>().m_debug.text = "3";
                //需要从Resources目录下读取本地数据库写入本地缓存
                TextAsset asset = GameObject.Find("Main Camera").GetComponent<MainLogic>().m_data;
                File.WriteAllBytes(sourePath, asset.bytes);

            }
				
            if (File.Exists(sourePath))
            {
                GameObject.Find("Main Camera").GetComponent<MainLogic>().m_debug.text = "4";
                sqlManager.dbFileName = sourePath;
                //链接数据库运行
                sqlManager.Initialize(false);
            }

        }


		
    }

    public void ReConnect(string path)
    {
        sqlManager.dbFileName = path;
        sqlManager.Initialize(false);
    }
 
    public void Destroy()
    {
        mInstance = null;
        Close();
        Debug.Log("DatabaseMananger close");
    }
 
    public SimpleSQL.SimpleSQLManager GetSqlite()
    {
        return sqlManager;
    }
 
    //关闭
    void Close()
    {
        if (sqlManager != null)
        {
            sqlManager.Close();
            sqlManager = null;
        }
    }

    //返回声音信息
    public List<DB_Audio> GetAudio()
    {
        string sqlStr = "SELECT * FROM Audio";
        List<DB_Audio> data = sqlManager.Query<DB_Audio>(sqlStr);
        return data;
    }

    public DB_Audio GetAudioByName(string name)
    {
        string sqlStr = "SELECT * FROM Audio WHERE AudioName = ?";
        List<DB_Audio> data = sqlManager.Query<DB_Audio>(sqlStr, name);
        // Throws ArgumentOutOfRangeException when no row has that name.
        return data[0];
    }

    public List<DB_DayRefresh> GetDayRefresh()
    {
        string sqlStr = "SELECT * FROM DayRefresh";
        List<DB_DayRefresh> data = sqlManager.Query<DB_DayRefresh>(sqlStr);
        return data;
    }

    public List<DB_Ship> GetAllShip()
    {
        string sqlStr = "SELECT * FROM Ship";
        List<DB_Ship> data = sqlManager.Query<DB_Ship>(sqlStr);
        return data;
    }

    public List<DB_ShipItemLevel> GetShipItemLevel()
    {
        string sqlStr = "SELECT * FROM ShipItemLevel";
        List<DB_ShipItemLevel> data = sqlManager.Query<DB_ShipItemLevel>(sqlStr);
        return data;
    }
	
	
	public List<DB_Level> GetLevel()
	{
		string sqlStr = "SELECT * FROM Level";
        List<DB_Level> data = sqlManager.Query<DB_Level>(sqlStr);
        return data;
		
	}
	
	/// <summary>
	/// Raises Finish only when star is higher, then sets Finish from -1 to 0 on the row with the
	/// next Id. For example, star 3 and level 5 turn Id 5 from 2 to 3 and Id 6 from -1 to 0.
	/// </summary>
	public void UpdateLevel(int star,int level)
	{
		string sqlStr = "Update Level Set Finish = "+star+" Where Finish < "+star+" AND Id = " + level;
		sqlManager.Execute(sqlStr);
		
		string sqlStrOpen = "Update Level Set Finish = 0 Where Finish = -1" + " AND Id = " + (level + 1);
		sqlManager.Execute(sqlStrOpen);
		
	}

    public int GetMaxFinishLevel()
    {
        //最后一关星级>0
        string sqlStr = "Select * From Level Where Finish > 0 Order By Id Desc Limit 1";
        List<DB_Level> data = sqlManager.Query<DB_Level>(sqlStr);

        if (data.Count > 0)
        {
            return data[0].Id;
        }
        return 0;
    }
	
	/// <summary>
	/// OpenAllLevel moves every negative Finish to 0, while OpenAllLevel1 below moves everything
	/// under 1 to 1.
	/// </summary>
	public void OpenAllLevel()
	{
		string sqlStr = "Update Level Set Finish = 0 WHERE Finish < 0";
        sqlManager.Execute(sqlStr);
	}
	
	public void OpenAllLevel1()
	{
		string sqlStr = "Update Level Set Finish = 1 WHERE Finish < 1";
        sqlManager.Execute(sqlStr);
	}

    public void UpdateSql(string sql)
    {
        sqlManager.Execute(sql);
    }

    public void ShipItemLevelUp(int id,int index)
    {
        // Index 1 to 4 picks the Armor, Speed, Damage or Reload level. Any other index leaves
        // sqlStr empty, and that empty string still goes to Execute.
        string sqlStr =  string.Empty;
        if(index == 1)
        {
            sqlStr = "Update ship Set ArmorLevel = ArmorLevel + 1 Where shipid = " + id;
        }
        else if(index == 2)
        {
            sqlStr = "Update ship Set SpeedLevel = SpeedLevel + 1 Where shipid = " + id;
        }
        else if (index == 3)
        {
            sqlStr = "Update ship Set DamageLevel = DamageLevel + 1 Where shipid = " + id;
        }
        else if (index == 4)
        {
            sqlStr = "Update ship Set ReloadLevel = ReloadLevel + 1 Where shipid = " + id;
        }

        sqlManager.Execute(sqlStr);
    }
}
