/*
 * Runs the map-select and shop screen. Start wires the toggle and radio callbacks, places panels
 * according to MenuControl flags, and redraws the rank buttons and shop display. FreshState
 * decodes each map's digit-packed rank progress into button states and a limit, maxRankAva. The
 * TapRank methods check that limit before storing currentRank and loading scene "level"+mapID.
 * YesBUY uses the selected list item's data (0–15) to pick a price and quantity, changes the
 * totals in MenuControl, saves encrypted values through SecurityCode into PlayerPrefs, then calls
 * freshData to redraw. Dialogs and panels are shown and hidden by moving their transforms rather
 * than by deactivating them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Map select.
/// </summary>
[System.Serializable]
public class MapSelect : MonoBehaviour
{
    //玩家可以調整的單位

    public static bool isAutoAim = false;
    /// <summary>
    /// Selected map, 1 to 3. It is static, so it survives scene loads. MoveMapLable, SetBackGP and
    /// FreshState read it, and the scene name is built from it. For any other value, FreshState
    /// updates no rank buttons and MoveMapLable uses the map-3 layout.
    /// </summary>
    public static int mapID = 1;
    /// <summary>
    /// Set by a TapRank method just before Application.LoadLevel. Because it is static, the value
    /// is still set after the scene changes.
    /// </summary>
    public static int currentRank = 1;
    /// <summary>
    /// FreshState overwrites this for each map: 1.2 for map 1, 1.4 for map 2 and 1.6 for map 3.
    /// </summary>
    public static float bluePublicSpeed = 1.2f;//blue number speed = public speed
    /// <summary>
    /// Guards YesRateGame so the rating reward is paid at most once per instance of this component.
    /// </summary>
    private bool isGoldAdd = true;
    /// <summary>
    /// Static counter raised by each ShowRateDialog run. The dialog appears only when the counter
    /// equals exactly 5, so once it passes 5 the prompt no longer appears while the process keeps
    /// running.
    /// </summary>
    public static int isShowRateOnce = 0;

    /// <summary>
    /// The three map labels. MoveMapLable places the selected map's label at lableMoveX and the
    /// other two at lableOriginX.
    /// </summary>
    public Transform mapLable1;
    public Transform mapLable2;
    public Transform mapLable3;
    /// <summary>
    /// In Start, ranksTr and bannerTr swap y positions (0 or 30) depending on
    /// MenuControl.isAdventure.
    /// </summary>
    public Transform ranksTr;
    public Transform bannerTr;
    /// <summary>
    /// FreshState shows startButton and hides suoButton for an unlocked map, and swaps the two when
    /// the map is still locked.
    /// </summary>
    public GameObject startButton;
    public GameObject suoButton;

    /// <summary>
    /// The rank button.
    /// </summary>
    public UIStateToggleBtn[] rankBtn;

    /// <summary>
    /// Toggle button whose states "map1".."map3" show the selected map. Its transform is cached as
    /// backTr and pushed to z = 2 before every scene load.
    /// </summary>
    public UIStateToggleBtn backGP;
    public UIStateToggleBtn autoAim;
    /// <summary>
    /// Loading banner. Start disables it, and it is enabled again right before each LoadLevel call.
    /// </summary>
    public MeshRenderer backTextRen;

    /// <summary>
    /// Label x positions used by MoveMapLable. The selected label sits at 12, the others at 14,
    /// unless the inspector overrides them.
    /// </summary>
    public float lableOriginX = 14;
    public float lableMoveX = 12;

    public SpriteText finalWave;
    public SpriteText highestScore;

    /// <summary>
    /// Shop list. Start writes 0–15 into the data field of the first 16 scene items, and YesBUY
    /// dispatches on that value.
    /// </summary>
    public UIScrollList list;

    /// <summary>
    /// Scratch values for the purchase YesBUY is handling: the gold cost and how many units are
    /// added.
    /// </summary>
    private int itemPrice;
    private int itemTimes;

    /// <summary>
    /// Shop panel. Its x is 0 while shown and 100 while hidden.
    /// </summary>
    public Transform shopTr;
    /// <summary>
    /// Buy confirmation dialog. ShowDialog moves it to x = 0, and successful purchases, NoBUY and
    /// the no-money handlers move it back to x = 100.
    /// </summary>
    public Transform dialogTr;
    /// <summary>
    /// Not-enough-gold dialog. It is shown and hidden by stepping its z by 2 rather than by moving
    /// x.
    /// </summary>
    public Transform dialogNoMoneyTr;
    public Transform dialogRateGameTr;

    public SpriteText totalGoldTx;

    /// <summary>
    /// Count labels for the five ammo types. freshData writes "x" plus the count, or "oo" for 10000
    /// and above.
    /// </summary>
    public SpriteText BRNumTx;
    public SpriteText FireNumTx;
    public SpriteText WaveNumTx;
    public SpriteText GreenNumTx;
    public SpriteText SandanNumTx;

    /// <summary>
    /// Icons for the six selectable ammo types. Each carries a UIRadioBtn, and freshData hides an
    /// icon when its count is zero or less.
    /// </summary>
    public GameObject YellowNumIcon;
    public GameObject BRNumIcon;
    public GameObject FireNumIcon;
    public GameObject WaveNumIcon;
    public GameObject GreenNumIcon;
    public GameObject SandanNumIcon;

    /// <summary>
    /// Radio buttons fetched in Start. Their data values 0–5 are the same codes as
    /// MenuControl.currentBBID.
    /// </summary>
    private UIRadioBtn YellowRadio;
    private UIRadioBtn BRRadio;
    private UIRadioBtn FireRadio;
    private UIRadioBtn WaveRadio;
    private UIRadioBtn GreenRadio;
    private UIRadioBtn SandanRadio;


    /// <summary>
    /// freshData shows MaxLifeNum minus 3 of these hearts and never uses more than the first five
    /// entries, so the array needs at least five.
    /// </summary>
    public GameObject[] heartIcon;
    public SpriteText bloodPrice;
    /// <summary>
    /// Set to the ammo type (1–5) of a successful ammo purchase. Nothing here resets it, so later
    /// YesBUY calls reselect the last type bought.
    /// </summary>
    private int newBulletID;

    public ShopControl shopShow;

    /// <summary>
    /// Working copy of a map's packed rank progress. FreshState consumes it one decimal digit at a
    /// time; thisRankState holds the current digit and num is the rank index.
    /// </summary>
    private int rankState;
    private int thisRankState;
    private int num;
    private Transform backTr;
    /// <summary>
    /// Highest rank number the TapRank methods accept. FreshState resets it to 9, then lowers it to
    /// the zero-based index of the first digit equal to 5.
    /// </summary>
    private int maxRankAva;
    /// <summary>
    /// Makes sure only the first 5 digit found sets maxRankAva during a FreshState pass.
    /// </summary>
    private bool isMaxFound;
    /// <summary>
    /// When false, a TapMap method also sets the backGP toggle state. Each TapMap call resets it to
    /// false afterwards.
    /// </summary>
    private bool isDirectBG;

    /// <summary>
    /// Holds the most recent encrypted string before it is written to PlayerPrefs.
    /// </summary>
    string tempToRe = "0";
    /// <summary>
    /// Created in Start. Every purchase, payment and rating handler encrypts through it, so Start
    /// must have run before any of them.
    /// </summary>
    SecurityCode securityCode;

    /// <summary>
    ///  Use this for initialization.
    /// </summary>
    public virtual void Start()
    {
        // Sets MenuControl.isInitial to true as soon as this screen starts.
        MenuControl.isInitial = true;//initial only once in menucontrol
        
        // Created first, before any callbacks are registered, so no handler can reach a null
        // encoder.
        securityCode = new SecurityCode();

        // Cached once here and reused by every method that pushes the back button away before
        // loading a scene.
        backTr = backGP.gameObject.GetComponent(typeof(Transform)) as Transform;

        // hide the loading banner.
        backTextRen.enabled = false;
        // Places the map labels for the mapID carried over from the last visit, before FreshState
        // runs.
        MoveMapLable();
        
        //player's setting
        backGP.SetValueChangedDelegate(MapChoice);
        // From here on, backGP changes are routed to MapChoice and autoAim changes to
        // AutoFreeSwitch.
        autoAim.SetValueChangedDelegate(AutoFreeSwitch);

        //banner y adjust
        if (MenuControl.isAdventure == true)
        {
            // Adventure mode: the rank strip moves to y = 0 and the banner to y = 30. The else
            // branch swaps these two heights.
            int lableZ = 0;
            Vector3 tempPosition = ranksTr.position;
            tempPosition.y = lableZ;
            ranksTr.position = tempPosition;

            int bannerZ = 30;
            Vector3 tempPosition2 = bannerTr.position;
            tempPosition2.y = bannerZ;
            bannerTr.position = tempPosition2;
        }
        else
        {
            int lableZ = 30;
            Vector3 tempPosition = ranksTr.position;
            tempPosition.y = lableZ;
            ranksTr.position = tempPosition;

            int bannerZ = 0;
            Vector3 tempPosition2 = bannerTr.position;
            tempPosition2.y = bannerZ;
            bannerTr.position = tempPosition2;
        }
        
        //fresh map state
        SetBackGP();
        // Decodes the current map's rank digits into button states, the rank limit and the score
        // labels.
        FreshState();

        // Tags each of the 16 shop rows with its index, 0–15. list.sceneItems must hold at least
        // 16 entries, and the indices must match the branches in YesBUY.
        for (int i = 0; i < 16; i++)
        {
            UIListItem listitem = list.sceneItems[i].GetComponent(typeof(UIListItem)) as UIListItem;
            listitem.data = i;
        }
        
        // Preselects row 0, the life upgrade, so YesBUY always has a SelectedItem to read.
        list.SetSelectedItem(0);

        //read data initial
        freshData();
        // Redraws the shop after freshData has updated totals, hearts and counts.
        shopShow.FreshShopItem();


        // Arriving in shop mode: the shop panel moves on screen (x = 0) and the ad is hidden. The
        // rate prompt coroutine starts only while ShowRateGameNum is still 0.
        if (MenuControl.isShop == true)
        {
            int shopZ = 0;
            Vector3 tempPosition = shopTr.position;
            tempPosition.x = shopZ;
            shopTr.position = tempPosition;
            adControl.hideAd();

            // YesRateGame adds 1234 to ShowRateGameNum, which turns this check off from then on.
            if (MenuControl.ShowRateGameNum == 0) StartCoroutine(ShowRateDialog());
        }
        else
        {
            // Not in shop mode: the shop is parked at x = 100 and the ad is shown.
            int shopZ = 100;
            Vector3 tempPosition = shopTr.position;
            tempPosition.x = shopZ;
            shopTr.position = tempPosition;
            adControl.showAd();
        }

        // Fetches the radio component on each icon. Every icon must carry a UIRadioBtn, or the
        // calls below fail on null.
        BRRadio = BRNumIcon.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
        FireRadio = FireNumIcon.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
        WaveRadio = WaveNumIcon.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
        GreenRadio = GreenNumIcon.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
        SandanRadio = SandanNumIcon.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;

        YellowRadio = YellowNumIcon.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
        // Restores the saved ammo selection. A currentBBID outside 0–5 matches no case, so no
        // radio is set here.
        switch (MenuControl.currentBBID)
        {
            case 0:
                YellowRadio.Value = true;
                break;
            case 1:
                BRRadio.Value = true;
                break;
            case 2:
                FireRadio.Value = true;
                break;
            case 3:
                WaveRadio.Value = true;
                break;
            case 4:
                GreenRadio.Value = true;
                break;
            case 5:
                SandanRadio.Value = true;
                break;
        }


        // Each radio reports changes to RadioButtonSelected, which stores that radio's data value
        // as the current ammo type.
        BRRadio.SetValueChangedDelegate(RadioButtonSelected);
        FireRadio.SetValueChangedDelegate(RadioButtonSelected);
        WaveRadio.SetValueChangedDelegate(RadioButtonSelected);
        GreenRadio.SetValueChangedDelegate(RadioButtonSelected);
        SandanRadio.SetValueChangedDelegate(RadioButtonSelected);

        YellowRadio.SetValueChangedDelegate(RadioButtonSelected);


        // These values must equal the currentBBID cases in the switches above and in YesBUY.
        YellowRadio.data = 0;
        BRRadio.data = 1;
        FireRadio.data = 2;
        WaveRadio.data = 3;
        GreenRadio.data = 4;
        SandanRadio.data = 5;

    }

    /// <summary>
    /// Tap -> Rank1.
    /// </summary>
    public virtual void TapRank1()
    {
        // A rank is playable only when its number is at most maxRankAva. Otherwise the buttons are
        // redrawn and nothing loads.
        if (1 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 1;
            // Shared launch step for all ranks: the back button moves to z = 2 and the loading
            // banner appears, then the scene loads.
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            // Scene name built from the map, for example mapID 2 gives "level2". currentRank has
            // already been stored for the loaded scene.
            Application.LoadLevel("level" + mapID);
        }

    }
    /// <summary>
    /// Tap -> Rank2
    /// </summary>
    public virtual void TapRank2()
    {
        // Same guard and launch sequence as TapRank1, with rank 2.
        if (2 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 2;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            Application.LoadLevel("level" + mapID);
        }
    }

    /// <summary>
    /// Tap -> Rank3.
    /// </summary>
    public virtual void TapRank3()
    {
        // Same as TapRank1 with rank 3. Up to TapRank7, only the stored rank number differs.
        if (3 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 3;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            Application.LoadLevel("level" + mapID);
        }
    }
    /// <summary>
    /// Tap -> Rank4.
    /// </summary>
    public virtual void TapRank4()
    {
        if (4 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 4;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            Application.LoadLevel("level" + mapID);
        }
    }

    /// <summary>
    /// Tap -> Rank5.
    /// </summary>
    public virtual void TapRank5()
    {
        if (5 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 5;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            Application.LoadLevel("level" + mapID);
        }
    }

    /// <summary>
    /// Tap -> Rank6.
    /// </summary>
    public virtual void TapRank6()
    {
        if (6 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 6;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            Application.LoadLevel("level" + mapID);
        }
    }

    /// <summary>
    /// Tap -> Rank7.
    /// </summary>
    public virtual void TapRank7()
    {

        if (7 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 7;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Debug.Log("level" + mapID + "  " + currentRank);
            Application.LoadLevel("level" + mapID);
        }
    }

    /// <summary>
    /// Tap -> Rank8.
    /// </summary>
    public virtual void TapRank8()
    {
        // Same guard as the lower ranks. Ranks 8 and 9 write no Debug.Log line before loading.
        if (8 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 8;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Application.LoadLevel("level" + mapID);
        }
    }


    /// <summary>
    /// Tap -> Rank9.
    /// </summary>
    public virtual void TapRank9()
    {
        // Highest rank. It passes the guard only when maxRankAva is still 9, that is, when no
        // locked digit was found.
        if (9 > maxRankAva)
        {
            FreshState();
        }
        else
        {
            currentRank = 9;
            int backZ = 2;
            Vector3 tempPosition = backTr.position;
            tempPosition.z = backZ;
            backTr.position = tempPosition;
            backTextRen.enabled = true;
            Application.LoadLevel("level" + mapID);
        }
    }

    /// <summary>
    /// tweak the x of the map labels
    /// </summary>
    public virtual void MoveMapLable()
    {
        // Map 1 moves label 1 to lableMoveX and resets labels 2 and 3. With the default values,
        // label 1 goes to x = 12 and the others to x = 14.
        if (mapID == 1)
        {
            float tempX = lableMoveX;
            Vector3 tempPosition = mapLable1.position;
            tempPosition.x = tempX;
            mapLable1.position = tempPosition;

            float tempX2 = lableOriginX;
            Vector3 tempPosition2 = mapLable2.position;
            tempPosition2.x = tempX2;
            mapLable2.position = tempPosition2;

            float tempX3 = lableOriginX;
            Vector3 tempPosition3 = mapLable3.position;
            tempPosition3.x = tempX3;
            mapLable3.position = tempPosition3;
        }
        else if (mapID == 2)
        {
            // Map 2 moves label 2 and resets labels 1 and 3.
            float tempX = lableOriginX;
            Vector3 tempPosition = mapLable1.position;
            tempPosition.x = tempX;
            mapLable1.position = tempPosition;


            float tempX2 = lableMoveX;
            Vector3 tempPosition2 = mapLable2.position;
            tempPosition2.x = tempX2;
            mapLable2.position = tempPosition2;

            float tempX3 = lableOriginX;
            Vector3 tempPosition3 = mapLable3.position;
            tempPosition3.x = tempX3;
            mapLable3.position = tempPosition3;
        }
        else
        {
            // Map 3, and any other mapID value, moves label 3 and resets labels 1 and 2.
            float tempX = lableOriginX;
            Vector3 tempPosition = mapLable1.position;
            tempPosition.x = tempX;
            mapLable1.position = tempPosition;

            float tempX2 = lableOriginX;
            Vector3 tempPosition2 = mapLable2.position;
            tempPosition2.x = tempX2;
            mapLable2.position = tempPosition2;

            float tempX3 = lableMoveX;
            Vector3 tempPosition3 = mapLable3.position;
            tempPosition3.x = tempX3;
            mapLable3.position = tempPosition3;
        }
    }

    //---------------------------------------------------------------------------------------
    /// <summary>
    /// Backs the menu. turn away camera to back to menu
    /// </summary>
    public virtual void BackMenu()
    {
        // Shows the loading banner, then clears isShop so the next visit to this screen starts
        // with the shop hidden, and loads the "menu" scene.
        int backZ = 2;
        Vector3 tempPosition = backTr.position;
        tempPosition.z = backZ;
        backTr.position = tempPosition;
        backTextRen.enabled = true;
        MenuControl.isShop = false;
        Application.LoadLevel("menu");
    }
    /// <summary>
    /// Starts the survival.
    /// </summary>
    public virtual void StartSurvival()
    {
        // Launches the current map without checking maxRankAva. currentRank keeps whatever value
        // it last had.
        int backZ = 2;
        Vector3 tempPosition = backTr.position;
        tempPosition.z = backZ;
        backTr.position = tempPosition;
        backTextRen.enabled = true;
        Application.LoadLevel("level" + mapID);
    }
    //---------------------------------------------------------------------------------------

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
    {

        // Escape returns to the menu except while the shop is open. ShopOut clears isShop, which
        // turns the key back on.
        if (Input.GetKey(KeyCode.Escape) && MenuControl.isShop == false)
        {
            BackMenu();
        }
        
    }


    public virtual void SetBackGP()
    {
        // Matches backGP to mapID. A value outside 1–3 leaves the toggle unchanged.
        if (mapID == 1)
        {
            backGP.SetToggleState("map1");
        }
        else if (mapID == 2)
        {
            backGP.SetToggleState("map2");
        }
        else if (mapID == 3)
        {
            backGP.SetToggleState("map3");
        }
    }

    public virtual void FreshState()
    {
        // Starts at 9 so that all nine ranks are allowed when no digit equals 5.
        maxRankAva = 9;//solve space block
        if (mapID == 1)
        {
            // Map 1's progress is packed one decimal digit per rank, with rank 1 in the ones
            // place.
            rankState = MenuControl.rankLevel1;
            bluePublicSpeed = 1.2f;
            MoveMapLable();

            isMaxFound = false;
            for (num = 0; num < 9; num++)
            {
                // Takes the lowest digit and shifts the rest down. The digit becomes the toggle
                // state name "0".."9". For example, 555555511 yields 1, 1, then 5 at num 2, so
                // maxRankAva becomes 2 and only ranks 1 and 2 load.
                thisRankState = rankState % 10;
                rankState = rankState / 10;
                rankBtn[num].SetToggleState(thisRankState.ToString());
                // A digit of 5 marks a locked rank, so its button shows no number.
                if (thisRankState == 5)
                {
                    rankBtn[num].Text = " ";
                    if (isMaxFound == false)
                    {
                        isMaxFound = true;
                        maxRankAva = num;
                    }
                }
                else
                {
                    rankBtn[num].Text = (num + 1).ToString();
                }

            }

            // Map 1 always shows its best wave and score and enables the start button.
            finalWave.Text = "Final Wave:" + MenuControl.finalWave1;
            highestScore.Text = "Highest Score:" + MenuControl.highestScore1;

            startButton.SetActiveRecursively(true);
            suoButton.SetActiveRecursively(false);
        }

        else if (mapID == 2)
        {
            // Map 2 uses rankLevel2 and speed 1.4, and is decoded the same way as map 1.
            rankState = MenuControl.rankLevel2;
            bluePublicSpeed = 1.4f;
            MoveMapLable();

            isMaxFound = false;
            for (num = 0; num < 9; num++)
            {
                thisRankState = rankState % 10;
                rankState = rankState / 10;
                rankBtn[num].SetToggleState(thisRankState.ToString());
                if (thisRankState == 5)
                {
                    rankBtn[num].Text = " ";
                    if (isMaxFound == false)
                    {
                        isMaxFound = true;
                        maxRankAva = num;
                    }
                }
                else
                {
                    rankBtn[num].Text = (num + 1).ToString();
                }
            }

            // Map 2's stats and start button appear only once MenuControl.currentMaxLevel reaches
            // 2. Otherwise the labels are blanked and suoButton is shown.
            if (MenuControl.currentMaxLevel >= 2)
            {
                finalWave.Text = "Final Wave:" + MenuControl.finalWave2;
                highestScore.Text = "Highest Score:" + MenuControl.highestScore2;

                startButton.SetActiveRecursively(true);
                suoButton.SetActiveRecursively(false);
            }
            else
            {
                finalWave.Text = " ";
                highestScore.Text = " ";

                startButton.SetActiveRecursively(false);
                suoButton.SetActiveRecursively(true);
            }
        }

        //---------
        else if (mapID == 3)
        {
            // Map 3 uses rankLevel3 and speed 1.6, and is unlocked once currentMaxLevel reaches 3.
            rankState = MenuControl.rankLevel3;
            bluePublicSpeed = 1.6f;
            MoveMapLable();

            isMaxFound = false;
            for (num = 0; num < 9; num++)
            {
                thisRankState = rankState % 10;
                rankState = rankState / 10;
                rankBtn[num].SetToggleState(thisRankState.ToString());
                if (thisRankState == 5)
                {
                    rankBtn[num].Text = " ";
                    if (isMaxFound == false)
                    {
                        isMaxFound = true;
                        maxRankAva = num;
                    }
                }
                else
                {
                    rankBtn[num].Text = (num + 1).ToString();
                }
            }
            if (MenuControl.currentMaxLevel >= 3)
            {
                finalWave.Text = "Final Wave:" + MenuControl.finalWave3;
                highestScore.Text = "Highest Score:" + MenuControl.highestScore3;

                startButton.SetActiveRecursively(true);
                suoButton.SetActiveRecursively(false);
            }
            else
            {
                finalWave.Text = " ";
                highestScore.Text = " ";

                startButton.SetActiveRecursively(false);
                suoButton.SetActiveRecursively(true);
            }
        }

        //----------
        if (isAutoAim == true)
        {
            // Syncs the auto-aim toggle with the static isAutoAim on every refresh, including map
            // changes.
            autoAim.SetToggleState("on");
        }
        else
        {
            autoAim.SetToggleState("off");
        }
    }

    /// <summary>
    /// Taps the map1.
    /// </summary>
    public virtual void TapMap1()
    {
        // Switches to map 1, then updates the toggle, the labels and the rank buttons. FreshState
        // repositions the labels as well.
        mapID = 1;
        if (isDirectBG == false) backGP.SetToggleState("map1");
        isDirectBG = false;
        MoveMapLable();
        FreshState();
    }

    /// <summary>
    /// Taps the map2.
    /// </summary>
    public virtual void TapMap2()
    {
        // Same as TapMap1 for map 2.
        mapID = 2;
        if (isDirectBG == false) backGP.SetToggleState("map2");
        isDirectBG = false;
        MoveMapLable();
        FreshState();
    }

    /// <summary>
    /// Taps the map3.
    /// </summary>
    public virtual void TapMap3()
    {
        // Same as TapMap1 for map 3.
        mapID = 3;
        if (isDirectBG == false) backGP.SetToggleState("map3");
        isDirectBG = false;
        MoveMapLable();
        FreshState();
    }

    /// <summary>
    /// Maps the choice.
    /// </summary>
    /// <param name='obj'>
    /// Object.
    /// </param>
    public virtual void MapChoice(IUIObject obj)
    {
        // Maps the toggle states "map11", "map22" and "map33" back to "map1".."map3". Any other
        // state is left alone, so the selection stays within the three base states.
        UIStateToggleBtn btn = obj as UIStateToggleBtn;
        string state = btn.StateName;

        if (state == "map11")
        {
            backGP.SetToggleState("map1");
        }
        else if (state == "map22")
        {
            backGP.SetToggleState("map2");
        }
        else if (state == "map33")
        {
            backGP.SetToggleState("map3");
        }
    }

    /// <summary>
    /// Autoes the free switch.
    /// </summary>
    /// <param name='obj'>
    /// Object.
    /// </param>
    public virtual void AutoFreeSwitch(IUIObject obj)
    {
        UIStateToggleBtn btn = obj as UIStateToggleBtn;
        string state = btn.StateName;

        // Sets isAutoAim only from the "on" and "off" states. Any other state leaves the value
        // unchanged.
        if (state == "on")
        {
            isAutoAim = true;
        }
        else if (state == "off")
        {
            isAutoAim = false;
        }
    }

    /// <summary>
    /// Shows the dialog.
    /// </summary>
    public virtual void ShowDialog()
    {
        // Brings the confirmation dialog on screen. YesBUY and NoBUY move it back to x = 100.
        int tempX = 0;
        Vector3 tempPosition = dialogTr.position;
        tempPosition.x = tempX;
        dialogTr.position = tempPosition;
    }

    public virtual int BloodPrice()
    {
        // Cost of the next extra life, indexed by the current MaxLifeNum: 3 costs 300, 4 costs
        // 900, and so on up to 7, which costs 24000. Any count outside 3–8 falls back to 300.
        int tempPrice = 300;
        switch (MenuControl.MaxLifeNum)
        {
            case 3:
                tempPrice = 300;
                break;
            case 4:
                tempPrice = 900;
                break;
            case 5:
                tempPrice = 2500;
                break;
            case 6:
                tempPrice = 8000;
                break;
            case 7:
                tempPrice = 24000;
                break;
            case 8:
                tempPrice = 16777216;
                break;
        }
        return tempPrice;
    }

    /// <summary>
    /// Changes the blood price.
    /// </summary>
    public virtual void ChangeBloodPrice()
    {
        // Writes the price label to match BloodPrice for counts 3–7, and blanks it at 8. Other
        // counts leave the label unchanged.
        switch (MenuControl.MaxLifeNum)
        {
            case 3:
                bloodPrice.Text = "300";
                break;
            case 4:
                bloodPrice.Text = "900";
                break;
            case 5:
                bloodPrice.Text = "2500";
                break;
            case 6:
                bloodPrice.Text = "8000";
                break;
            case 7:
                bloodPrice.Text = "24000";
                break;
            case 8:
                bloodPrice.Text = " ";
                break;
        }
    }

    /// <summary>
    /// Yes the B.
    /// </summary>
    public virtual void YesBUY()
    {
        // The row data is a boxed int set in Start. object.Equals compares the values, so the int
        // literals below match it.
        object tempData = list.SelectedItem.Data;
        if (object.Equals(tempData, 0))
        {
            // Row 0 buys one extra life at the BloodPrice tier. For example, with 1000 gold and
            // MaxLifeNum 4, the cost is 900, leaving 100 gold and MaxLifeNum 5.
            itemPrice = BloodPrice();
            itemTimes = 1;


            // Equal gold is enough. A purchase that fails keeps the confirmation open and opens
            // the no-money dialog instead.
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.MaxLifeNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;

                // The new life count is saved encrypted. It must be written after the increment so
                // the stored value matches MenuControl.
                tempToRe = securityCode.Encrypt(MenuControl.MaxLifeNum.ToString());
                PlayerPrefs.SetString("sms", tempToRe);
            }
            else
            {
                ShowNoMoney();
            }
        }

        //02
        else if (object.Equals(tempData, 1))
        {
            // Rows 1–3 add ammo type 1 in packs of 3, 6 or 100000. The same pattern repeats: rows
            // 4–6 for type 2, 7–9 for type 3, 10–12 for type 4 and 13–15 for type 5.
            itemPrice = 600;
            itemTimes = 3;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentBRNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 1;

                tempToRe = securityCode.Encrypt(MenuControl.currentBRNum.ToString());
                PlayerPrefs.SetString("hlzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        else if (object.Equals(tempData, 2))
        {
            itemPrice = 1000;
            itemTimes = 6;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentBRNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 1;

                tempToRe = securityCode.Encrypt(MenuControl.currentBRNum.ToString());
                PlayerPrefs.SetString("hlzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        else if (object.Equals(tempData, 3))
        {
            itemPrice = 12000;
            // 100000 exceeds the 10000 threshold in freshData, so after this pack the count shows
            // as "oo".
            itemTimes = 100000;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentBRNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 1;

                tempToRe = securityCode.Encrypt(MenuControl.currentBRNum.ToString());
                PlayerPrefs.SetString("hlzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        //03
        else if (object.Equals(tempData, 4))
        {
            // Type 2 uses the same prices as type 1 (600, 1000, 12000), saves under its own key
            // and sets newBulletID to 2.
            itemPrice = 600;
            itemTimes = 3;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentFireNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 2;
                tempToRe = securityCode.Encrypt(MenuControl.currentFireNum.ToString());
                PlayerPrefs.SetString("hyzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        else if (object.Equals(tempData, 5))
        {
            itemPrice = 1000;
            itemTimes = 6;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentFireNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 2;
                tempToRe = securityCode.Encrypt(MenuControl.currentFireNum.ToString());
                PlayerPrefs.SetString("hyzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        else if (object.Equals(tempData, 6))
        {
            itemPrice = 12000;
            itemTimes = 100000;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentFireNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 2;

                tempToRe = securityCode.Encrypt(MenuControl.currentFireNum.ToString());
                PlayerPrefs.SetString("hyzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        //04
        else if (object.Equals(tempData, 7))
        {
            // Type 3 costs 800, 1400 or 16000 for the three pack sizes.
            itemPrice = 800;
            itemTimes = 3;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentWaveNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 3;

                tempToRe = securityCode.Encrypt(MenuControl.currentWaveNum.ToString());
                PlayerPrefs.SetString("bgzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        else if (object.Equals(tempData, 8))
        {
            itemPrice = 1400;
            itemTimes = 6;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentWaveNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 3;

                tempToRe = securityCode.Encrypt(MenuControl.currentWaveNum.ToString());
                PlayerPrefs.SetString("bgzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        else if (object.Equals(tempData, 9))
        {
            itemPrice = 16000;
            itemTimes = 100000;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentWaveNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 3;

                tempToRe = securityCode.Encrypt(MenuControl.currentWaveNum.ToString());
                PlayerPrefs.SetString("bgzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        //05
        else if (object.Equals(tempData, 10))
        {
            // Type 4 costs 1000, 1800 or 18000.
            itemPrice = 1000;
            itemTimes = 3;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentGreenNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 4;
                tempToRe = securityCode.Encrypt(MenuControl.currentGreenNum.ToString());
                PlayerPrefs.SetString("lszd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        else if (object.Equals(tempData, 11))
        {
            itemPrice = 1800;
            itemTimes = 6;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentGreenNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 4;
                tempToRe = securityCode.Encrypt(MenuControl.currentGreenNum.ToString());
                PlayerPrefs.SetString("lszd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        else if (object.Equals(tempData, 12))
        {
            itemPrice = 18000;
            itemTimes = 100000;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentGreenNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 4;
                tempToRe = securityCode.Encrypt(MenuControl.currentGreenNum.ToString());
                PlayerPrefs.SetString("lszd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        //06
        else if (object.Equals(tempData, 13))
        {
            // Type 5 costs 1200, 2200 or 20000.
            itemPrice = 1200;
            itemTimes = 3;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentSandanNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 5;
                tempToRe = securityCode.Encrypt(MenuControl.currentSandanNum.ToString());
                PlayerPrefs.SetString("sdzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        else if (object.Equals(tempData, 14))
        {
            itemPrice = 2200;
            itemTimes = 6;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentSandanNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 5;
                tempToRe = securityCode.Encrypt(MenuControl.currentSandanNum.ToString());
                PlayerPrefs.SetString("sdzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }
        else if (object.Equals(tempData, 15))
        {
            itemPrice = 20000;
            itemTimes = 100000;
            if (itemPrice <= MenuControl.playerTotalGold)
            {
                MenuControl.currentSandanNum += itemTimes;
                MenuControl.playerTotalGold -= itemPrice;
                int tempX = 100;
                Vector3 tempPosition = dialogTr.position;
                tempPosition.x = tempX;
                dialogTr.position = tempPosition;
                newBulletID = 5;
                tempToRe = securityCode.Encrypt(MenuControl.currentSandanNum.ToString());
                PlayerPrefs.SetString("sdzd", tempToRe);

            }
            else
            {
                ShowNoMoney();
            }
        }

        // Gold is saved after every call, even when nothing was bought or the row matched no
        // branch.
        tempToRe = securityCode.Encrypt(MenuControl.playerTotalGold.ToString());
        PlayerPrefs.SetString("zjb", tempToRe);

        // Redraws gold, hearts, price and counts from the updated MenuControl values, then redraws
        // the shop items.
        freshData();

        shopShow.FreshShopItem();
        // After a purchase, that ammo type becomes the current selection and its radio button is
        // set to match.
        if (newBulletID > 0) MenuControl.currentBBID = newBulletID;
        switch (MenuControl.currentBBID)
        {
            case 0:
                YellowRadio.Value = true;
                break;
            case 1:
                BRRadio.Value = true;
                break;
            case 2:
                FireRadio.Value = true;
                break;
            case 3:
                WaveRadio.Value = true;
                break;
            case 4:
                GreenRadio.Value = true;
                break;
            case 5:
                SandanRadio.Value = true;
                break;
        }
    }


    /// <summary>
    /// Nos the B.
    /// </summary>
    public virtual void NoBUY()
    {
        // Hides the confirmation without buying anything.
        int tempX = 100;
        Vector3 tempPosition = dialogTr.position;
        tempPosition.x = tempX;
        dialogTr.position = tempPosition;
    }
    //END

    /// <summary>
    /// Shows the no money.
    /// </summary>
    public virtual void ShowNoMoney()
    {
        // Shows the no-money dialog by moving it 2 units along z. YesBUYMoney and NoBUYMoney each
        // move it back by 2, so every show must be matched by exactly one of them or the position
        // drifts, for example z 4 to 2 and then back to 4.
        float tempX = dialogNoMoneyTr.position.z - 2;
        Vector3 tempPosition = dialogNoMoneyTr.position;
        tempPosition.z = tempX;
        dialogNoMoneyTr.position = tempPosition;
        UnityEngine.Debug.Log("ShowNoMoney");
    }

    public virtual void YesBUYMoney()
    {
        // Closes both dialogs first. The payment request is made only when some network is
        // reachable.
        float tempX = dialogNoMoneyTr.position.z + 2;
        Vector3 tempPosition = dialogNoMoneyTr.position;
        tempPosition.z = tempX;
        dialogNoMoneyTr.position = tempPosition;
        int tempX2 = 100;
        Vector3 tempPosition2 = dialogTr.position;
        tempPosition2.x = tempX2;
        dialogTr.position = tempPosition2;



        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // On the first request, the init flag is set and saved encrypted, then PPY is
            // initialised before showing the payment.
            if (MenuControl.isPPYinitFirst == 0)
            {
                MenuControl.isPPYinitFirst = 1;
                tempToRe = securityCode.Encrypt("1");
                PlayerPrefs.SetString("mgc", tempToRe);

                PPYSocial.isPPYinit = true;
                PPY.Init();
                // The last two arguments are the strings "MapSelect" and "paymentCallback",
                // matching this class and the method below. Keep them in step if either is
                // renamed.
                PPY.ShowPayment("Purchase Golds", "Use 100 papayas to get $1,000 ", 100, "My PayLoad", "MapSelect", "paymentCallback");
            }
            else
            {
                // On later requests, the payment is shown only if PPYSocial.isPPYinit is set.
                if (PPYSocial.isPPYinit)
                    PPY.ShowPayment("Purchase Golds", "Use 100 papayas to get $1,000 ", 100, "My PayLoad", "MapSelect", "paymentCallback");
            }
        }  

    }

    public virtual void paymentCallback(string message)
    {
        // A message starting with "1" adds 1000 gold, plays this object's audio source, saves the
        // total and redraws. Any other message changes nothing.
        if (message.StartsWith("1"))
        {
            MenuControl.playerTotalGold += 1000;
            audio.Play();
            tempToRe = securityCode.Encrypt(MenuControl.playerTotalGold.ToString());
            PlayerPrefs.SetString("zjb", tempToRe);
            freshData();
        }
    }
    public virtual void NoBUYMoney()
    {
        // Closes both dialogs the same way as YesBUYMoney, but makes no payment request.
        float tempX = dialogNoMoneyTr.position.z + 2;
        Vector3 tempPosition = dialogNoMoneyTr.position;
        tempPosition.z = tempX;
        dialogNoMoneyTr.position = tempPosition;
        int tempX2 = 100;
        Vector3 tempPosition2 = dialogTr.position;
        tempPosition2.x = tempX2;
        dialogTr.position = tempPosition2;
    }

    /// <summary>
    /// Switchs the gold.
    /// </summary>
    /// <returns>
    /// The gold.
    /// </returns>
    /// <param name='goldNum'>
    /// Gold number.
    /// </param>
    public virtual string switchGold(int goldNum)
    {
        // Formats gold with thousands separators by recursing on the leading part and printing
        // each lower group as three digits. For example, 1234567 becomes switchGold(1234) +
        // ",567", then "$1" + ",234" + ",567"; 1005 gives "$1,005".
        string theGold = "$";
        if (goldNum >= 1000)
        {
            theGold = switchGold(goldNum / 1000) + "," + (goldNum / 100 % 10) + (goldNum / 10 % 10) + (goldNum % 10);
        }
        else
        {
            theGold = "$" + goldNum;
        }
        return theGold;
    }

    /// <summary>
    /// Frees the data. initial setup data
    /// </summary>
    public virtual void freshData()
    {
        int i = 0;
        totalGoldTx.Text = switchGold(MenuControl.playerTotalGold);

        // Hides all five hearts first, so a lower MaxLifeNum also removes hearts.
        for (i = 0; i < 5; i++)
        {
            heartIcon[i].SetActiveRecursively(false);
        }

        // Shows MaxLifeNum minus 3 hearts, capped at five. For example, MaxLifeNum 6 shows three
        // hearts, and 3 or less shows none.
        for (i = 0; i < (MenuControl.MaxLifeNum - 3); i++)
        {
            if (i < 5)
                heartIcon[i].SetActiveRecursively(true);
        }

        ChangeBloodPrice();

        // A count of 0 or less hides the icon, 1–9999 shows "x" plus the count, and 10000 or more
        // shows "oo". The same rule is applied to each ammo type below.
        if (MenuControl.currentBRNum <= 0)
        {

            BRNumIcon.SetActiveRecursively(false);
        }
        else if (MenuControl.currentBRNum < 10000 && MenuControl.currentBRNum > 0)
        {
            BRNumIcon.SetActiveRecursively(true);
            BRNumTx.Text = "x" + MenuControl.currentBRNum;
        }
        else
        {
            BRNumIcon.SetActiveRecursively(true);
            BRNumTx.Text = "oo";
        }

        if (MenuControl.currentFireNum <= 0)
        {
            FireNumIcon.SetActiveRecursively(false);
        }
        else if (MenuControl.currentFireNum < 10000 && MenuControl.currentFireNum > 0)
        {
            FireNumIcon.SetActiveRecursively(true);
            FireNumTx.Text = "x" + MenuControl.currentFireNum;
        }
        else
        {
            FireNumIcon.SetActiveRecursively(true);
            FireNumTx.Text = "oo";
        }
        

        if (MenuControl.currentWaveNum <= 0)
        {
            WaveNumIcon.SetActiveRecursively(false);
        }
        else if (MenuControl.currentWaveNum < 10000 && MenuControl.currentWaveNum > 0)
        {
            WaveNumIcon.SetActiveRecursively(true);
            WaveNumTx.Text = "x" + MenuControl.currentWaveNum;
        }
        else
        {
            WaveNumIcon.SetActiveRecursively(true);
            WaveNumTx.Text = "oo";
        }
        

        if (MenuControl.currentGreenNum <= 0)
        {
            GreenNumIcon.SetActiveRecursively(false);
        }
        else if (MenuControl.currentGreenNum < 10000 && MenuControl.currentGreenNum > 0)
        {
            GreenNumIcon.SetActiveRecursively(true);
            GreenNumTx.Text = "x" + MenuControl.currentGreenNum;
        }
        else
        {
            GreenNumIcon.SetActiveRecursively(true);
            GreenNumTx.Text = "oo";
        }

        if (MenuControl.currentSandanNum <= 0)
        {
            SandanNumIcon.SetActiveRecursively(false);
        }
        else if (MenuControl.currentSandanNum < 10000 && MenuControl.currentSandanNum > 0)
        {
            SandanNumIcon.SetActiveRecursively(true);
            SandanNumTx.Text = "x" + MenuControl.currentSandanNum;
        }
        else
        {
            SandanNumIcon.SetActiveRecursively(true);
            SandanNumTx.Text = "oo";
        }
    }

    public virtual void freshItemState()
    {

    }

    /// <summary>
    /// Leaves shop mode: the ad is shown again, isShop is cleared so Escape works, and the panel is
    /// parked at x = 100.
    /// </summary>
    public virtual void ShopOut()
    {
        adControl.showAd();
        MenuControl.isShop = false;
        int tempX = 100;
        Vector3 tempPosition = shopTr.position;
        tempPosition.x = tempX;
        shopTr.position = tempPosition;
    }

    public virtual void RadioButtonSelected(IUIObject obj)
    {
        // Stores the radio's data value (0–5, set in Start) as the current ammo type. The cast
        // expects a boxed int.
        UIRadioBtn tempBtn = obj as UIRadioBtn;
        MenuControl.currentBBID = (int)tempBtn.data;
    }

    public virtual void ClickBuyGold()
    {
        // Same payment request as YesBUYMoney, but no dialogs are moved.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MenuControl.isPPYinitFirst == 0)
            {
                MenuControl.isPPYinitFirst = 1;
                tempToRe = securityCode.Encrypt("1");
                PlayerPrefs.SetString("mgc", tempToRe);

                PPYSocial.isPPYinit = true;
                PPY.Init();
                PPY.ShowPayment("Purchase Golds", "Use 100 papayas to get $1,000 ", 100, "My PayLoad", "MapSelect", "paymentCallback");
            }
            else
            {
                if (PPYSocial.isPPYinit)
                    PPY.ShowPayment("Purchase Golds", "Use 100 papayas to get $1,000 ", 100, "My PayLoad", "MapSelect", "paymentCallback");
            }
        }        

    }

    public virtual void YesRateGame()
    {

        // Pays out once per instance. It hides the dialog, opens the store page and adds 1234 to
        // ShowRateGameNum, so Start no longer starts the prompt. It also grants 1000 gold and
        // saves both values encrypted.
        if (isGoldAdd == true)
        {
            isGoldAdd = false;
            int tempX2 = 100;
            Vector3 tempPosition2 = dialogRateGameTr.position;
            tempPosition2.x = tempX2;
            dialogRateGameTr.position = tempPosition2;

            Application.OpenURL("market://details?id=com.example.app");
            MenuControl.ShowRateGameNum += 1234;
            tempToRe = securityCode.Encrypt(MenuControl.ShowRateGameNum.ToString());
            PlayerPrefs.SetString("pfz", tempToRe);

            MenuControl.playerTotalGold += 1000;
            tempToRe = securityCode.Encrypt(MenuControl.playerTotalGold.ToString());
            PlayerPrefs.SetString("zjb", tempToRe);
            freshData();
        }
    }

    public virtual void LaterRate()
    {
        // Hides the rate dialog with no reward. ShowRateGameNum stays 0, so later shop visits
        // still run ShowRateDialog.
        int tempX2 = 100;
        Vector3 tempPosition2 = dialogRateGameTr.position;
        tempPosition2.x = tempX2;
        dialogRateGameTr.position = tempPosition2;
    }


    public virtual IEnumerator ShowRateDialog()
    {
        // Counts each call. Only the fifth call waits 0.4 seconds and moves the dialog on screen;
        // every other call ends immediately.
        isShowRateOnce++;
        if (isShowRateOnce == 5)
        {
            yield return new WaitForSeconds(0.4f);
            int tempX2 = 0;
            Vector3 tempPosition2 = dialogRateGameTr.position;
            tempPosition2.x = tempX2;
            dialogRateGameTr.position = tempPosition2;
        }
    }

}
