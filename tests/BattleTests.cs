/*
 * Plays the battle screen through the shared test helpers: ToBattle reaches a battle and returns
 * its UIPlayWindow, and Run feeds text commands such as fire, follow, press and wait and returns
 * their text. Each test then reads the HUD's labels, fill bars and button objects and the spawned
 * ship. Timings are checked after waiting set amounts, in frames of the stub's fixed 0.02-second
 * step.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void StartSpawnsTheBattleShipWithItsWeapons()
    {
        UIPlayWindow hud = ToBattle();
        Assert.Equal(new Vector3(0, 10, 0), hud.m_PlayerParent.transform.FindChild("Corvette").localPosition);
        Assert.Equal("2", hud.mLabel.text);
        Assert.Equal("2", hud.mTorpedoLabel.text);
        Assert.True(hud.mTorpedoButton.activeSelf);
        Assert.True(hud.FollowFireButton.activeSelf);
        Assert.Equal("Target : 0/10", hud.m_enemy.text);
        // The sky material may be any entry of m_SkyBox and the music any of three clips, so both
        // checks accept any member rather than one value.
        Assert.Contains(hud.m_camerabox.material, hud.m_SkyBox);
        Assert.Contains(Find<AudioSource>("Main Camera").clip.name, new[] { "play", "bg1", "bg2" });
        // The loading panel is still up at 1.9 seconds and gone at 2.0, which pins its timer
        // between those two points.
        Run("wait 1.9");
        Assert.True(hud.m_loading.activeSelf);
        Run("wait 0.1");
        Assert.False(hud.m_loading.activeSelf);
        Assert.True(hud.m_map.activeSelf);
    }

    [Fact]
    public void GuideSpawnsTheTrainingShip()
    {
        Run("shop", "battleship", "wait 1.2");
        UIShopData.GetShipById(99).Fish = 1;
        Run("guide");
        UIPlayWindow hud = UIPlay.Instance.ui;
        Assert.NotNull(hud.m_PlayerParent.transform.FindChild("Trainer"));
        Assert.True(hud.mTorpedoButton.activeSelf);
        Assert.False(hud.mInvincibleButtom.activeSelf);
        Assert.Equal("Target : 0/10", hud.m_enemy.text);
    }

    [Fact]
    public void WeaponsDrainTheirCooldownBars()
    {
        UIPlayWindow hud = ToBattle();
        Run("fire");
        // Firing again at once is refused as covered; the bar has drained only to 0.99 and its
        // collider stays enabled until the cooldown ends, as the checks after two more seconds
        // show.
        Assert.Equal("that button is covered", Run("fire").Trim());
        Assert.Equal(0.99f, hud.m_spfire.fillAmount, 3);
        Assert.True(hud.m_spfire.collider.enabled);
        Assert.Equal("shipfire", hud.m_PlayerParent.transform.FindChild("Corvette").GetComponent<AudioSource>().clip.name);
        Run("follow");
        Assert.Equal(0.995f, hud.m_spfirefollow.fillAmount, 3);
        Assert.Equal("shipfire", GameObject.Find("FollowPao").GetComponent<AudioSource>().clip.name);
        Run("invincible");
        Assert.Equal(0.999f, hud.m_spfireInvincible.fillAmount, 3);
        Assert.Equal("1", hud.mLabel.text);
        Run("torpedo");
        Assert.Equal("1", hud.mTorpedoLabel.text);
        Run("wait 0.1");
        Assert.Equal(0.97f, hud.m_spfireTorpedo.fillAmount, 3);
        Run("wait 2");
        Assert.False(hud.m_spfire.collider.enabled);
        Assert.True(hud.m_spfirefollow.collider.enabled);
    }

    [Fact]
    public void TorpedoAndInvincibleButtonsHideAtZero()
    {
        UIPlayWindow hud = ToBattle();
        Run("invincible");
        hud.Invincible();
        Assert.Equal("0", hud.mLabel.text);
        Assert.Equal("that button is not on screen", Run("invincible").Trim());
        Run("torpedo");
        Assert.True(hud.mTorpedoButton.activeSelf);
        hud.Torpedo();
        hud.Torpedo();
        Assert.Equal("0", hud.mTorpedoLabel.text);
        Assert.False(hud.mTorpedoButton.activeSelf);
    }

    [Fact]
    public void MovesPausesEndsAndCloses()
    {
        UIPlayWindow hud = ToBattle();
        Run("press", "wait 1", "release", "wait 1");
        Assert.Equal(40.8f, hud.m_PlayerParent.transform.position.z, 2);
        Assert.Contains("UIPauseWindow(Clone)/title", Run("pause"));
        Run("end", "wait 1.9");
        Assert.True(hud.m_loading.activeSelf);
        Assert.False(hud.m_map.activeSelf);
        Run("wait 0.1");
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);

        hud = ToBattle();
        hud.Closed();
        // Destroy only takes effect at the end of a frame, so one 0.02-second frame is waited; ==
        // null then holds because the stub treats a destroyed Object as null, which Assert.Null,
        // checking the plain reference, would not.
        Run("wait 0.02");
        Assert.True(UIPlay.Instance.ui == null);
    }

    [Fact]
    public void MinimapCameraFitsItsCorners()
    {
        ToBattle();
        Run("wait 2.1");
        Camera map = Find<Camera>("MapCamera");
        // On the stub's 1280 by 720 screen the map viewport spans pixels 820 to 1180 across
        // (0.640625 and 0.28125 of 1280) and 468 to 684 up (0.65 and 0.3 of 720).
        Assert.Equal(0.640625f, map.rect.x, 4);
        Assert.Equal(0.65f, map.rect.y, 4);
        Assert.Equal(0.28125f, map.rect.width, 4);
        Assert.Equal(0.3f, map.rect.height, 4);
        Assert.Equal(0.3f, map.orthographicSize, 4);
    }
}
