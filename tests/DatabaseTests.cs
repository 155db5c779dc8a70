/*
 * Checks DatabaseManager once the shop command has set it up: the audio, ship, level and refresh
 * tables it reads and the updates it makes. It also checks that the game works on a run.bytes copy
 * of the shipped MainLogic.m_data database, made on first start and kept on the next.
 */
using System.IO;
using System.Linq;
using Xunit;

public class DatabaseTests : GameTest
{
    [Fact]
    public void ReadsAndUpdatesTheGameTables()
    {
        Run("shop");
        DatabaseManager db = DatabaseManager.Instance;
        Assert.Equal(new[] { "menu", "play", "bg1", "bg2", "bt", "shipfire" }, db.GetAudio().Select(a => a.AudioName));
        Assert.Equal("Audio/bt", db.GetAudioByName("bt").Path);
        Assert.Equal(5, db.GetAllShip().Count);
        Assert.Equal(8, db.GetShipItemLevel().Count);
        Assert.Equal(new[] { 10, 15 }, db.GetDayRefresh().Select(d => d.RefreshCount));
        db.ShipItemLevelUp(2, ItemType.Damage);
        Assert.Equal(1, db.GetAllShip().Single(s => s.ShipId == 2).DamageLevel);
        db.UpdateSql("Update Level Set Finish = 2 Where Id = 1");
        db.OpenAllLevel();
        Assert.Equal(new[] { 2, 0 }, db.GetLevel().Select(l => l.Finish).Distinct());
        db.OpenAllLevel1();
        Assert.Equal(new[] { 2, 1 }, db.GetLevel().Select(l => l.Finish).Distinct());
        Assert.Equal(12, db.GetMaxFinishLevel());

        string copy = Path.Combine(save, "copy.bytes");
        File.WriteAllBytes(copy, Find<MainLogic>("Main Camera").m_data.bytes);
        db.ReConnect(copy);
        // A fresh copy of the shipped bytes shows no finished level, so the edits above went to
        // the running copy, not to the asset.
        Assert.Equal(0, db.GetMaxFinishLevel());
        db.Destroy();
        Assert.Contains("log: DatabaseMananger close", Run("wait 0"));
    }

    [Fact]
    public void UpdateLevelOnlyRaisesStarsAndOpensTheNextLevel()
    {
        Run("shop");
        DatabaseManager db = DatabaseManager.Instance;
        Assert.Equal(0, db.GetMaxFinishLevel());
        db.UpdateLevel(2, 1);
        db.UpdateLevel(1, 1);
        // UpdateLevel takes stars, then level id: the later 1 does not lower level 1's 2, and
        // level 2 opens from -1 to 0; then 3 stars on level 2 open level 3.
        Assert.Equal(new[] { 2, 0, -1 }, db.GetLevel().Take(3).Select(l => l.Finish));
        db.UpdateLevel(3, 2);
        db.UpdateLevel(1, 1);
        Assert.Equal(new[] { 2, 3, 0 }, db.GetLevel().Take(3).Select(l => l.Finish));
        Assert.Equal(2, db.GetMaxFinishLevel());
    }

    [Fact]
    public void FirstStartCopiesTheDatabaseAndALaterStartKeepsIt()
    {
        string file = Path.Combine(save, "run.bytes");
        Assert.False(File.Exists(file));
        Assert.Contains("UI/m_debug: 4", Run("shop"));
        Assert.Equal(Find<MainLogic>("Main Camera").m_data.bytes, File.ReadAllBytes(file));
        DatabaseManager.Instance.UpdateLevel(3, 1);
        DatabaseManager.Instance.Destroy();

        Host.Start(save);
        Run("shop");
        // Level 1's three stars survive a restart in the same folder, so the second start kept
        // run.bytes.
        Assert.Equal(3, UILevelData.GetLevelStar(1));
    }
}
