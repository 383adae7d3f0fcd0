/*
 * Drives the map-select and shop screens through command strings passed to Run (send, key and
 * wait). It then checks widget states, static MenuControl and MapSelect fields, and values read
 * back with Saved. Every test first opens a screen with a MenuControl click before sending
 * MapSelect or shop messages. Where a test needs a starting state, it sets static fields before
 * that click. Later assertions in a test depend on the earlier Run calls, so their order matters.
 */
using UnityEngine;
using Xunit;

public class MapTests : Game
{
    /// <summary>
    /// Looked up through Get on every access rather than cached, so each use sees the object
    /// present at that moment.
    /// </summary>
    static MapSelect Map { get { return Get<MapSelect>("MapSelect"); } }

    [Fact]
    public void MapShowsRankStarsLocksAndRecords()
    {
        // The rank, wave and score values are set before the map opens, and the map screen's
        // buttons and record labels are then checked against them.
        MenuControl.rankLevel1 = 1555555032;
        MenuControl.finalWave1 = 4;
        MenuControl.highestScore1 = 120;
        Run("send MenuControl ClickCircle");
        // Button 3 is expected to show a single space as its text, not an empty string.
        Assert.Equal("2", Map.rankBtn[0].StateName);
        Assert.Equal("1", Map.rankBtn[0].Text);
        Assert.Equal("0", Map.rankBtn[2].StateName);
        Assert.Equal("5", Map.rankBtn[3].StateName);
        Assert.Equal(" ", Map.rankBtn[3].Text);
        Assert.Equal("Final Wave:4", Map.finalWave.Text);
        Assert.Equal("Highest Score:120", Map.highestScore.Text);
        Assert.True(Map.startButton.active);
        Assert.Equal(12, Map.mapLable1.position.x);

        // Map 1 starts selected with its label at x 12. Tapping map 2 moves map 2's label to 12
        // and map 1's to 14.
        Run("send MapSelect TapMap2");
        Assert.Equal(12, Map.mapLable2.position.x);
        Assert.Equal(14, Map.mapLable1.position.x);
        Assert.Equal("map2", Map.backGP.StateName);
        // Map 2 is expected to show the lock button, hide start and blank the final wave label
        // with a single space. Selecting it also sets bluePublicSpeed to 1.4.
        Assert.True(Map.suoButton.active);
        Assert.False(Map.startButton.active);
        Assert.Equal(" ", Map.finalWave.Text);
        Assert.Equal(1.4f, MapSelect.bluePublicSpeed);
    }

    [Fact]
    public void TogglesSetAutoAimAndBackground()
    {
        // AutoAim and Background take Tap with an argument. Here map33 leads to the background
        // state map3.
        Run("send MenuControl ClickCircle", "send AutoAim Tap on");
        Assert.True(MapSelect.isAutoAim);
        Run("send Background Tap map33");
        Assert.Equal("map3", Map.backGP.StateName);
        Run("send AutoAim Tap off");
        Assert.False(MapSelect.isAutoAim);
    }

    [Fact]
    public void LockedRankRefusesAndOpenRankLoadsItsLevel()
    {
        // Tapping rank 2 leaves the loaded level at map. Rank 1 loads level1 and sets currentRank
        // to 1.
        Run("send MenuControl ClickCircle", "send MapSelect TapRank2");
        Assert.Equal("map", Application.loadedLevelName);
        Run("send MapSelect TapRank1");
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Equal(1, MapSelect.currentRank);

        // Raising currentMaxLevel and giving rankLevel2 a value lets map 2's second rank load
        // level2.
        MenuControl.currentMaxLevel = 2;
        MenuControl.rankLevel2 = 1555555500;
        Run("send /PanelController/EZguiController MainMenu", "send MapSelect TapMap2", "send MapSelect TapRank2");
        Assert.Equal("level2", Application.loadedLevelName);
        Assert.Equal(2, MapSelect.currentRank);
    }

    [Fact]
    public void FirstLockedRankClosesEveryRankAfterIt()
    {
        // After this value is set, tapping rank 5 leaves the level at map and its button at state
        // name 0, the same state name asserted for button 2 in the first test.
        MenuControl.rankLevel1 = 1555505550;
        Run("send MenuControl ClickCircle", "send MapSelect TapRank5");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.Equal("0", Map.rankBtn[4].StateName);
    }

    [Fact]
    public void SurvivalStartsTheMapsLevelAndBackLeavesForTheMenu()
    {
        // Survival mode starts the selected map's level, level3 for map 3. BackMenu loads menu,
        // and Escape on the map screen ends on menu as well.
        Run("send MenuControl ClickSurvival", "send MapSelect TapMap3", "send MapSelect StartSurvival");
        Assert.Equal("level3", Application.loadedLevelName);
        Run("send /PanelController/EZguiController MainMenu", "send MapSelect BackMenu");
        Assert.Equal("menu", Application.loadedLevelName);
        Run("send MenuControl ClickCircle", "key Escape");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void ShopSellsTheSelectedItem()
    {
        // Item4 is priced 600, so 5000 becomes 4400, saved under zjb. Item4 is weapon 2's first
        // item, so hyzd holds 3 and currentBBID becomes 2, as the table in
        // EachShopItemHasItsPriceCountAndKey gives.
        MenuControl.playerTotalGold = 5000;
        Run("send MenuControl ClickShop", "send /Shop/List/item4 Tap", "send MapSelect ShowDialog");
        // ShowDialog moves the buy dialog to x 0, and a finished purchase moves it back to 100.
        Assert.Equal(0, Map.dialogTr.position.x);
        Run("send MapSelect YesBUY");
        Assert.Equal(100, Map.dialogTr.position.x);
        Assert.Equal(4400, MenuControl.playerTotalGold);
        Assert.Equal("4400", Saved("zjb"));
        Assert.Equal("3", Saved("hyzd"));
        Assert.Equal(2, MenuControl.currentBBID);
        Assert.Equal("x3", Map.FireNumTx.Text);
        Assert.True(Map.FireNumIcon.GetComponent<UIRadioBtn>().Value);
        Assert.False(Map.YellowNumIcon.GetComponent<UIRadioBtn>().Value);
        Assert.Equal("$4,400", Map.totalGoldTx.Text);

        // Tapping the Yellow radio sets currentBBID back to 0.
        Run("send /Shop/Radios/Yellow Tap");
        Assert.Equal(0, MenuControl.currentBBID);
    }

    [Fact]
    public void TooLittleGoldOpensTheNoMoneyDialog()
    {
        // Item3 costs 12000 against the starting 100 gold. The no-money dialog moves to z 0, and
        // gold and currentBRNum stay unchanged.
        Run("send MenuControl ClickShop", "send /Shop/List/item3 Tap", "send MapSelect ShowDialog", "send MapSelect YesBUY");
        Assert.Equal(0, Map.dialogNoMoneyTr.position.z);
        Assert.Equal(100, MenuControl.playerTotalGold);
        Assert.Equal(0, MenuControl.currentBRNum);
        // NoBUYMoney moves the no-money dialog to z 2, and the buy dialog is left at x 100.
        Run("send MapSelect NoBUYMoney");
        Assert.Equal(2, Map.dialogNoMoneyTr.position.z);
        Assert.Equal(100, Map.dialogTr.position.x);

        Run("send MapSelect ShowDialog", "send MapSelect NoBUY");
        Assert.Equal(100, Map.dialogTr.position.x);
        // ShopOut moves the shop to x 100, clears isShop and leaves adControl.isShowing true.
        Run("send MapSelect ShopOut");
        Assert.Equal(100, Map.shopTr.position.x);
        Assert.False(MenuControl.isShop);
        Assert.True(adControl.isShowing);
    }

    [Fact]
    public void MaxedItemsAreDisabled()
    {
        // Eight lives and a sandan count of 100000 disable the life item and the third sandan item
        // and blank their texts. The count then reads oo, while fire items stay NORMAL and the
        // fifth heart icon is active.
        MenuControl.MaxLifeNum = 8;
        MenuControl.currentSandanNum = 100000;
        Run("send MenuControl ClickShop");
        Assert.Equal(UIButton.CONTROL_STATE.DISABLED, Map.shopShow.bloodItem.controlState);
        Assert.Equal(" ", Map.shopShow.bloodText[1].Text);
        Assert.Equal(" ", Map.bloodPrice.Text);
        Assert.Equal(UIButton.CONTROL_STATE.DISABLED, Map.shopShow.sandanItem[2].controlState);
        Assert.Equal(" ", Map.shopShow.sandanText[8].Text);
        Assert.Equal("oo", Map.SandanNumTx.Text);
        Assert.Equal(UIButton.CONTROL_STATE.NORMAL, Map.shopShow.fireItem[0].controlState);
        Assert.True(Map.heartIcon[4].active);
    }

    [Fact]
    public void BuyingGoldGoesThroughPayment()
    {
        // With no paid answer, ShowPayment is recorded with 100 and unpaid, gold stays 100, and
        // mgc is saved as 1.
        Run("send MenuControl ClickShop", "send MapSelect ClickBuyGold");
        Assert.Equal(new[] { "Init", "ShowPayment 100 unpaid" }, PPY.calls);
        Assert.Equal(100, MenuControl.playerTotalGold);
        Assert.Equal("1", Saved("mgc"));

        // With answerPaid set, the same click adds 1000, saves 1100 under zjb and plays the
        // MapSelect audio.
        PPY.answerPaid = true;
        Run("send MapSelect ClickBuyGold");
        Assert.Equal(1100, MenuControl.playerTotalGold);
        Assert.Equal("1100", Saved("zjb"));
        Assert.True(GameObject.Find("MapSelect").audio.isPlaying);
    }

    [Fact]
    public void RateDialogOpensOnTheFifthShopVisitAndPaysOnce()
    {
        // Four visits end with BackMenu. On the fifth, after half a second, the rate dialog is
        // expected at x 0.
        for (int i = 0; i < 4; i++)
            Run("send MenuControl ClickShop", "wait 0.5", "send MapSelect BackMenu");
        Run("send MenuControl ClickShop", "wait 0.5");
        Assert.Equal(0, Map.dialogRateGameTr.position.x);
        // YesRateGame is sent twice, but gold rises only once, from 100 to 1100, and pfz is saved
        // as 1234.
        Run("send MapSelect YesRateGame", "send MapSelect YesRateGame");
        Assert.Equal(1100, MenuControl.playerTotalGold);
        Assert.Equal("1234", Saved("pfz"));
        Assert.Equal(100, Map.dialogRateGameTr.position.x);

        // The dialog is put back at zero by hand so that LaterRate can be seen moving it to x 100.
        Map.dialogRateGameTr.position = Vector3.zero;
        Run("send MapSelect LaterRate");
        Assert.Equal(100, Map.dialogRateGameTr.position.x);
    }

    [Fact]
    public void EachShopItemHasItsPriceCountAndKey()
    {
        // Prices come three per weapon for five weapons. Times holds the count saved for a
        // weapon's first, second and third item, and key holds the Saved key for each weapon.
        int[] price = { 600, 1000, 12000, 600, 1000, 12000, 800, 1400, 16000, 1000, 1800, 18000, 1200, 2200, 20000 };
        int[] times = { 3, 6, 100000 };
        string[] key = { "hlzd", "hyzd", "bgzd", "lszd", "sdzd" };
        Run("send MenuControl ClickShop");
        for (int i = 1; i < 16; i++)
        {
            // Items 1 to 15 map onto weapons 1 to 5. For example, item 7 gives (7+2)/3 = 3,
            // price[6] = 800, times[0] = 3 and key bgzd.
            int weapon = (i + 2) / 3;
            MenuControl.playerTotalGold = 50000;
            // Gold and every count are reset on each pass, so each purchase starts from 50000 gold
            // and zero counts.
            MenuControl.currentBRNum = MenuControl.currentFireNum = MenuControl.currentWaveNum = MenuControl.currentGreenNum = MenuControl.currentSandanNum = 0;
            Run("send /Shop/List/item" + i + " Tap", "send MapSelect YesBUY");
            Assert.Equal(50000 - price[i - 1], MenuControl.playerTotalGold);
            Assert.Equal(times[(i - 1) % 3].ToString(), Saved(key[weapon - 1]));
            Assert.Equal(weapon, MenuControl.currentBBID);
        }
    }

    [Fact]
    public void LifePriceClimbsToEightLives()
    {
        MenuControl.playerTotalGold = 100000;
        // The life price starts at 300. Six YesBUY calls spend only five amounts, 35700 in all,
        // leaving 64300. The sixth, at 8 lives, spends nothing and leaves the no-money dialog at z
        // 0.
        Run("send MenuControl ClickShop", "send /Shop/List/item0 Tap");
        Assert.Equal("300", Map.bloodPrice.Text);
        for (int i = 0; i < 6; i++)
            Run("send MapSelect YesBUY");
        Assert.Equal(8, MenuControl.MaxLifeNum);
        Assert.Equal("8", Saved("sms"));
        Assert.Equal(100000 - 300 - 900 - 2500 - 8000 - 24000, MenuControl.playerTotalGold);
        Assert.Equal(0, Map.dialogNoMoneyTr.position.z);
        Assert.Equal(UIButton.CONTROL_STATE.DISABLED, Map.shopShow.bloodItem.controlState);
    }

    [Fact]
    public void GoldIsWrittenWithAThousandsComma()
    {
        Run("send MenuControl ClickShop");
        // switchGold prefixes $ and puts a comma before the last three digits, so 12005 gives
        // $12,005, while 999 gets none.
        Assert.Equal("$999", Map.switchGold(999));
        Assert.Equal("$1,000", Map.switchGold(1000));
        Assert.Equal("$12,005", Map.switchGold(12005));
    }
}
