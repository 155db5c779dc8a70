/*
 * Plays level 1 and wins it through the host, checking reward text, stars, coins, the win window's
 * star and sound, and the return to the menu. A second test replays level 10 with different saved
 * stars to check the reward share.
 */
using UnityEngine;
using Xunit;

public class WinTests : GameTest
{
    [Fact]
    public void WinningPaysForNewStarsAndReturnsToTheMenu()
    {
        Assert.Equal("not in the battle", Run("win").Trim());
        ToBattle();
        string shown = Run("win");
        // A first win of level 1 pays 500 for three stars.
        Assert.Contains("m_rewardmoney: 500", shown);
        Assert.Contains("m_rewardkill: 0", shown);
        Assert.Contains("log: InitAD", shown);
        Assert.Contains("log: InitUMeng", shown);
        Assert.Equal(500, UIShopData.Money);
        Assert.Equal(3, UILevelData.GetLevelStar(1));
        Assert.Equal(0, UILevelData.GetLevelStar(2));
        UIWinWindow win = UIWin.Instance.ui;
        Run("wait 3");
        Assert.Equal(1f, win.m_star3.GetComponent<UISprite>().alpha);
        Assert.Equal("shipfire", win.GetComponent<AudioSource>().clip.name);
        Assert.Contains("log: interstitial ad shown", Run("wait 5"));
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
    }

    [Fact]
    public void RewardPaysTheShareOfNewStarsAndTheFirstClearOfLevelTenOpensTheStore()
    {
        ToBattle();
        EnemyData.Level = 10;
        // Level 10 pays less the more stars were already held: 0 gives 1300, 1 gives 1040, 2 gives
        // 650, 3 gives 50; only the first clear opens the store.
        foreach ((int before, string paid) in new[] { (0, "1300"), (1, "1040"), (2, "650"), (3, "50") })
        {
            DatabaseManager.Instance.GetSqlite().Execute("Update Level Set Finish = ? Where Id = 10", before);
            string shown = Run("win");
            Assert.Contains("m_rewardmoney: " + paid, shown);
            Assert.Equal(before == 0, shown.Contains("log: OpenURL market://details?id=com.example.navalbattle"));
            // Removes the win window and lets a frame pass before the next round.
            Object.Destroy(UIWin.Instance.ui.gameObject);
            Run("wait 0.02");
        }
    }
}
