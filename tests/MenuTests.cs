/*
 * Checks the main menu: mode and shop buttons, tutorial panels and Escape, deleting saved data,
 * and the calls recorded in PPY.calls. It also checks the moving decorations and what the menu
 * restores when it loads again. A reload is done by clearing MenuControl.isInitial, overwriting
 * static fields and then calling Host.Load and Host.Frame, so asserted values must come from what
 * that load reads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void ModeButtonsOpenTheMapInTheirMode()
    {
        Run("send MenuControl ClickCircle");
        Assert.Equal("map", Application.loadedLevelName);
        // Circle mode shows Ranks at y 0 with the shop at x 100. Survival leaves isAdventure
        // false, shows Banner and moves Ranks to 30.
        Assert.Equal(0, GameObject.Find("Ranks").transform.position.y);
        Assert.Equal(100, GameObject.Find("Shop").transform.position.x);

        Run("send MapSelect BackMenu", "send MenuControl ClickSurvival");
        Assert.False(MenuControl.isAdventure);
        Assert.Equal(0, GameObject.Find("Banner").transform.position.y);
        Assert.Equal(30, GameObject.Find("Ranks").transform.position.y);

        Run("send MapSelect BackMenu", "send MenuControl ClickShop");
        Assert.Equal(0, GameObject.Find("Shop").transform.position.x);
        // Opening the shop sets adControl.isShowing false, the reverse of ShopOut in MapTests.
        Assert.False(adControl.isShowing);
    }

    [Fact]
    public void EscapeClosesATutorialThenQuits()
    {
        Transform tu1 = GameObject.Find("Tutorial1").transform, tu2 = GameObject.Find("Tutorial2").transform;
        // Tutorial positions are compared to three decimal places. BackTu sends panel 2 back to y
        // 10.
        Run("wait 1", "send MenuControl ShowTu2");
        Assert.Equal(1.8f, tu2.position.y, 3);
        Run("send MenuControl BackTu", "send MenuControl ShowTu1");
        Assert.Equal(1.65f, tu1.position.y, 3);
        Assert.Equal(10, tu2.position.y);

        // The first Escape only closes the open tutorial. A second Escape, a second later, sets
        // Host.quit.
        Run("key Escape");
        Assert.Equal(10, tu1.position.y);
        Assert.False(Host.quit);
        Run("wait 1", "key Escape");
        Assert.True(Host.quit);
    }

    [Fact]
    public void DeleteDataForgetsSavedProgress()
    {
        // Openopen saves mgc as 1. After DeleteData, Saved reports N/A for it.
        Run("send MenuControl Openopen");
        Assert.Equal("1", Saved("mgc"));
        Run("send MenuControl DeleteData");
        Assert.Equal("N/A", Saved("mgc"));
    }

    [Fact]
    public void MoreOpensTheMarketPage()
    {
        Assert.Contains("OpenURL market://search?q=pub:JalteFen", Said("send MenuControl More"));
    }

    [Fact]
    public void OpenopenStartsTheSocialServiceThenShowsItsHome()
    {
        // With no network, Openopen records nothing. Over carrier data, the first call records
        // Init and sets isPPYinit, and the next records ShowSocial 0.
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("send MenuControl Openopen");
        Assert.Empty(PPY.calls);

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Run("send MenuControl Openopen");
        Assert.Equal(new[] { "Init" }, PPY.calls);
        Assert.True(PPYSocial.isPPYinit);
        Run("send MenuControl Openopen");
        Assert.Equal("ShowSocial 0", PPY.calls[1]);

        // Clearing both flags and reloading the menu makes the load itself record Init again.
        MenuControl.isInitial = false;
        PPYSocial.isPPYinit = false;
        Host.Load("menu");
        Host.Frame();
        Assert.True(PPYSocial.isPPYinit);
        Assert.Equal("Init", PPY.calls[2]);
    }

    [Fact]
    public void ShareRecommendsTheGameOnlyOnceTheServiceRuns()
    {
        Run("send MenuControl ClickShare");
        Assert.Empty(PPY.calls);
        Run("send MenuControl Openopen", "send MenuControl ClickShare");
        Assert.StartsWith("ShowRecommendMyApp ", PPY.calls[1]);
    }

    [Fact]
    public void DecorationsMove()
    {
        Transform head = GameObject.Find("MonsterHead").transform;
        Vector3 start = head.position;
        Animation chicken = Get<Animation>("MenuChicken");
        // The chicken plays fire after half a second and run after another second. By then the
        // head has moved up and right and grown past scale 1.
        Run("wait 0.5");
        Assert.True(chicken.IsPlaying("fire"));
        Run("wait 1");
        Assert.True(chicken.IsPlaying("run"));
        Assert.True(head.position.x > start.x && head.position.y > start.y);
        Assert.True(head.localScale.x > 1);
        Assert.Matches(@"ms 30\.\d\dFPS", GameObject.Find("FPS Display").guiText.text);
    }

    [Fact]
    public void MenuLoadsWhatTheShopAndLevelsSavedAndDefaultsTheRest()
    {
        MenuControl.playerTotalGold = 1000;
        // Buying item0 for 300 from 1000 leaves 700 and four lives. currentBBID and currentBRNum
        // are then set by hand before the rank tap and FreshBasicBullet.
        Run("send MenuControl ClickShop", "send /Shop/List/item0 Tap", "send MapSelect YesBUY");
        MenuControl.currentBBID = 1;
        MenuControl.currentBRNum = 3;
        Run("send MapSelect TapRank1");
        Get<EZGUIControler>("/PanelController/EZguiController").FreshBasicBullet();
        // pfz is given a string other than the expected saved form, and after the reload
        // ShowRateGameNum is 0 rather than 99.
        PlayerPrefs.SetString("pfz", "not made by SecurityCode");

        MenuControl.isInitial = false;
        // Every field is set to 99, or rankLevel1 to 0, so each asserted value must come from the
        // reload: 4 lives, 700 gold, currentBBID 1, currentBRNum 2 and rankLevel1 1555555550.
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
}
