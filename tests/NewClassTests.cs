using UnityEngine;
using Xunit;

public class NewClassTests : Game
{
    [Fact]
    public void MenuLoadsWhatTheShopAndLevelsSavedAndDefaultsTheRest()
    {
        MenuControl.playerTotalGold = 1000;
        Run("send MenuControl ClickShop", "send /Shop/List/item0 Tap", "send MapSelect YesBUY");
        MenuControl.currentBBID = 1;
        MenuControl.currentBRNum = 3;
        Run("send MapSelect TapRank1");
        Get<EZGUIControler>("/PanelController/EZguiController").FreshBasicBullet();
        PlayerPrefs.SetString("pfz", "not made by SecurityCode");

        MenuControl.isInitial = false;
        MenuControl.MaxLifeNum = MenuControl.playerTotalGold = MenuControl.currentBBID = MenuControl.currentBRNum = MenuControl.ShowRateGameNum = 99;
        MenuControl.rankLevel1 = 0;
        Host.Load("menu");
        Host.Frame();

        Assert.Equal(4, MenuControl.MaxLifeNum);
        Assert.Equal(700, MenuControl.playerTotalGold);
        Assert.Equal(1, MenuControl.currentBBID);
        Assert.Equal(2, MenuControl.currentBRNum);
        Assert.Equal(0, MenuControl.ShowRateGameNum);
        Assert.Equal(1555555550, MenuControl.rankLevel1);
    }

    [Fact]
    public void PooledBulletGetsAFreshLifetimeOnReuse()
    {
        Play();
        GameObject prefab = Get<AutoFire>("/Player/chicken/leftGunCube").bullet[1];
        Vector3 far = new Vector3(-20, 0, -20);
        GameObject first = Spawner.Spawn(prefab, far, Quaternion.identity);
        Spawner.Destroy(first);
        Assert.False(first.active);
        Run("wait 1");

        GameObject again = Spawner.Spawn(prefab, far, Quaternion.identity);
        Assert.Same(first, again);
        Run("wait 0.3");
        Assert.True(again.active);
        Run("wait 0.2");
        Assert.False(again.active);
    }

    [Fact]
    public void BagWeaponShotsRunOutBackToTheShopWeapon()
    {
        MenuControl.currentBBID = 4;
        Play();
        Run("wait 0.5");
        Assert.True(Count("greenShot(Clone)") > 0);
        foreach (string gun in new string[] { "leftGunCube", "rightGunCube" })
            Get<AutoFire>("/Player/chicken/" + gun).changeWeapon(2, 3);
        Run("wait 0.3");
        Assert.True(Count("fireShot(Clone)") > 0);
        Run("wait 1.5");
        Assert.Equal(0, Count("fireShot(Clone)"));
        Assert.True(Count("greenShot(Clone)") > 0);
    }

    [Fact]
    public void TowerAwardsItsPointsOnceWhenItsLifeRunsOut()
    {
        PlayerCollision col = Play();
        TowerLauncher tower = Get<TowerLauncher>("Towers");
        int before = col.score;
        tower.setTowerActive(20, 100);
        tower.paodanHarm();
        Assert.Equal(before, col.score);
        tower.paodanHarm();
        tower.paodanHarm();
        Assert.Equal(before + 70, col.score);
        Assert.False(tower.collider.enabled);
    }

    [Fact]
    public void DisabledControlIgnoresTheStick()
    {
        Play();
        Transform player = GameObject.Find("Player").transform;
        Control control = player.GetComponent<Control>();
        control.DisableButton();
        Run("stick 1 0", "wait 1");
        Assert.Equal(0, player.position.x, 3);
        control.OnableButton();
        Run("wait 1");
        Assert.Equal(1.75f, player.position.x, 1);
        Assert.Equal(90, player.eulerAngles.y, 1);
    }
}
