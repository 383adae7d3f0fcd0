/*
 * Drives the in-level HUD and the end-of-level flow. Every tenth frame it copies the player's
 * score and remaining lives from the PlayerCollision component into the score text and heart
 * icons. It also slides banner tips across the screen and watches for death, a win, Escape or the
 * app being paused. A death starts the showDead coroutine and a win calls showWin, each once
 * because of isShowOnce; both move the shared result panel to x = 0, fill it in and, depending on
 * mode, add gold and save progress to PlayerPrefs as strings passed through SecurityCode.Encrypt.
 * The panel buttons call Continue, Retry, Next, MainMenu and OpenShop, and each of them sets
 * Time.timeScale back to 1.
 */
using System;
using System.Collections;

using UnityEngine;

[Serializable]
public class EZGUIControler : MonoBehaviour
{
   private PlayerCollision playerCol;
   private Control playerCon;
   /// <summary>
   /// Scratch index reused by both heart loops in Update; it is only meaningful inside one refresh.
   /// </summary>
   private int heartID;
   /// <summary>
   /// Set by PauseGame and cleared by Continue; while true, Time.timeScale is 0.
   /// </summary>
   public bool isPause = false;
   public SpriteText scoreNumber;
   public GameObject[] heartObject;
   public MeshRenderer[] heart;
   /// <summary>
   /// Result/pause panel: it is shown by moving it to x = 0, and Continue hides it by moving it to
   /// x = -20.
   /// </summary>
   public Transform panelTr;
   public GameObject nextIcon;
   public GameObject continueIcon;
   public GameObject shopIcon;
   public SpriteText CurrentRank;
   public SpriteText CurrentState;
   public GameObject winBoard;
   public GameObject shopTip;
   public UIStateToggleBtn thisStar;
   public SpriteText thisScore;
   public SpriteText thisTime;
   public SpriteText thisGold;
   public Transform finalWave;
   public Transform hugeWave;
   public Transform Wave;
   public Transform Clear;
   public Transform missionPC;
   /// <summary>
   /// Starting speed for banner slides; tipSpeed is reset to this value after each banner finishes.
   /// </summary>
   public float tipSpeedPub = 15.0f;
   /// <summary>
   /// Current banner speed, shared by all four banners (Clear, Wave, finalWave, hugeWave); it grows
   /// by 0.3 each frame while a banner slides in.
   /// </summary>
   private float tipSpeed = 15.0f;
   /// <summary>
   /// Level time after which a banner that reached the centre starts sliding out, set 2 seconds
   /// after arrival.
   /// </summary>
   private float tipMoveTime;
   /// <summary>
   /// True while no banner is waiting in the centre; the first frame at the centre sets it false
   /// and records tipMoveTime, and the banner's exit sets it true again. It is shared by all
   /// banners.
   /// </summary>
   private bool isStay = true;
   /// <summary>
   /// The three is*Active flags are set from outside this class and are cleared by Update once the
   /// matching banner has left the screen.
   /// </summary>
   public bool isFinalActive = false;
   public bool isHugeActive = false;
   public bool isWaveActive = false;
   /// <summary>
   /// Off-screen x that banners start from and are returned to after they pass x = 15.
   /// </summary>
   public float tipOriginX = -10.0f;
   public Transform newHighScore;
   public float newScaleSpeed = 0.25f;
   private bool isNewScore = false;
   private bool isShowNewScore = false;
   /// <summary>
   /// A win counts for 2 stars only if it comes within this many seconds plus 10 (see
   /// CaculateGoldHonor).
   /// </summary>
   public float thisBestTime;
   /// <summary>
   /// Gold reward for a win before the star multiplier is applied.
   /// </summary>
   public int thisBasicGold;
   /// <summary>
   /// Gold earned by the last death or win; the 100 is replaced before it is ever shown.
   /// </summary>
   private int thisFinalGold = 100;
   public float mutiply = 1.0f;
   /// <summary>
   /// Stars (1 to 3) from the last win, chosen in CaculateGoldHonor and stored into the packed rank
   /// digits by showWin.
   /// </summary>
   private int thisStarNum;
   /// <summary>
   /// Wave number reached, used only by the non-adventure results in showDead.
   /// </summary>
   public int thisWave;
   /// <summary>
   /// Gates pausing and the end screens: once death or win has been handled it becomes false, so
   /// showDead/showWin run once and Escape or an app pause no longer pause the game.
   /// </summary>
   private bool isShowOnce = true;
   private SecurityCode securityCode;
   /// <summary>
   /// Holds the most recent encrypted string just before it is written to PlayerPrefs.
   /// </summary>
   private String tempToRe = "0";

   /// <summary>
   /// Caches the player's components, labels the level, puts the three wave banners at their
   /// off-screen start, hides unused hearts and sets the starting life count.
   /// </summary>
   public virtual void Start ()
   {
      securityCode = new SecurityCode();
      // Requires an object tagged "Player" that carries both PlayerCollision and Control; if none
      // is found, FindWithTag returns null and the GetComponent call throws.
      playerCol = (PlayerCollision)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCollision));
      playerCon = (Control)GameObject.FindWithTag("Player").GetComponent(typeof(Control));
      scoreNumber.Text = "0";
      if (MenuControl.isAdventure)
      {
         // In adventure mode the label is map and rank, e.g. mapID 2 and rank 3 give "2-3".
         CurrentRank.Text = MapSelect.mapID + "-" + MapSelect.currentRank;
      }
      else
      {
         CurrentRank.Text = " ";
      }
   
      int i;
      Vector3 position = finalWave.position;
      position.x = tipOriginX;
      finalWave.position = position;
      position = hugeWave.position;
      position.x = tipOriginX;
      hugeWave.position = position;
      position = Wave.position;
      position.x = tipOriginX;
      Wave.position = position;
      tipSpeed = tipSpeedPub;
      // Hides heart slots from index 7 down to MaxLifeNum, so heartObject needs at least 8
      // entries; e.g. MaxLifeNum 5 hides slots 7, 6 and 5 and leaves 0 to 4 visible.
      for (i=7; i>=MenuControl.MaxLifeNum; i--)
      {
         heartObject[i].SetActiveRecursively(false);
      }
      // The player starts each level at full life, which is what the visible heart count reflects.
      playerCol.playerLife = MenuControl.MaxLifeNum;

      adControl.hideAd();
   }

   public virtual void Update ()
   {
      // The score text and hearts are refreshed only on every tenth frame; banners, end checks and
      // the high-score badge still run every frame.
      if (Time.frameCount%10 == 0)
      {
         scoreNumber.Text = playerCol.score.ToString();
         heartID = 0;
         // First turns off every heart up to the maximum, then turns on one per remaining life, so
         // lost lives show as hidden hearts.
         while (heartID < MenuControl.MaxLifeNum)
         {
            heart[heartID].enabled = false;
            heartID++;
         }
         heartID = 0;
         while (heartID < playerCol.playerLife)
         {
            heart[heartID].enabled = true;
            // Stops at index 7, so at most 8 hearts are lit even if playerLife is higher.
            if (heartID==7)
            {
               break;
            }
            heartID++;
         }
      }
      if (Input.GetKey(KeyCode.Escape) && isShowOnce)
      {
         PauseGame();
      }
      // A life count below 1 starts the death screen coroutine once; isShowOnce stops it from
      // being started again on later frames.
      if (playerCol.playerLife < 1 && isShowOnce)
      {
         StartCoroutine(showDead());
         isShowOnce = false;
      }
      if (playerCol.isShowWin && isShowOnce)
      {
         showWin();
         isShowOnce = false;
      }

      Vector3 position;
      // Each banner follows the same pattern: slide right, speeding up, until x reaches -0.2, wait
      // 2 seconds, slide right again until x passes 15, then reset to tipOriginX and clear its
      // flag. All banners stop moving while the player has no life left.
      if (playerCol.isShowClear && playerCol.playerLife>0)
      {
         if (Clear.position.x < -0.2f)
         {
            position = Clear.position;
            position.x = Clear.position.x + tipSpeed * Time.deltaTime;
            Clear.position = position;
            // Speed grows per frame rather than per second, e.g. from 15 it is 18 after ten frames
            // of sliding in.
            tipSpeed += 0.3f;
         }
         else {
            if (isStay)
            {
               tipMoveTime = Time.timeSinceLevelLoad + 2.0f;
               isStay = false;
            }
            if (Time.timeSinceLevelLoad > tipMoveTime)
            {
               position = Clear.position;
               position.x = Clear.position.x + tipSpeed * Time.deltaTime;
               Clear.position = position;
               if (Clear.position.x>15)
               {
                  isStay = true;
                  position = Clear.position;
                  position.x = tipOriginX;
                  Clear.position = position;
                  tipSpeed = tipSpeedPub;
                  // The Clear banner's trigger lives on PlayerCollision, so it is cleared there;
                  // the other banners clear their own flags below.
                  playerCol.isShowClear = false;
               }
            }
         }
      }
      if (isWaveActive && playerCol.playerLife>0)
      {
         if (Wave.position.x < -0.2f)
         {
            position = Wave.position;
            position.x = Wave.position.x + tipSpeed * Time.deltaTime;
            Wave.position = position;
            tipSpeed += 0.3f;
         }
         else {
            if (isStay)
            {
               tipMoveTime = Time.timeSinceLevelLoad + 2.0f;
               isStay = false;
            }
            if (Time.timeSinceLevelLoad > tipMoveTime)
            {
               position = Wave.position;
               position.x = Wave.position.x + tipSpeed * Time.deltaTime;
               Wave.position = position;
               if (Wave.position.x>15)
               {
                  isStay = true;
                  position = Wave.position;
                  position.x = tipOriginX;
                  Wave.position = position;
                  tipSpeed = tipSpeedPub;
                  isWaveActive = false;
               }
            }
         }
      }
      if (isFinalActive && playerCol.playerLife>0)
      {
         if (finalWave.position.x < -0.2f)
         {
            position = finalWave.position;
            position.x = finalWave.position.x + tipSpeed * Time.deltaTime;
            finalWave.position = position;
            tipSpeed += 0.3f;
         }
         else {
            if (isStay)
            {
               tipMoveTime = Time.timeSinceLevelLoad + 2.0f;
               isStay = false;
            }
            if (Time.timeSinceLevelLoad > tipMoveTime)
            {
               position = finalWave.position;
               position.x = finalWave.position.x + tipSpeed * Time.deltaTime;
               finalWave.position = position;
               if (finalWave.position.x>15)
               {
                  isStay = true;
                  position = finalWave.position;
                  position.x = tipOriginX;
                  finalWave.position = position;
                  tipSpeed = tipSpeedPub;
                  isFinalActive = false;
               }
            }
         }
      }
      if (isHugeActive  && playerCol.playerLife>0)
      {
         if (hugeWave.position.x < -0.2f)
         {
            position = hugeWave.position;
            position.x = hugeWave.position.x + tipSpeed * Time.deltaTime;
            hugeWave.position = position;

            tipSpeed += 0.3f;
         }
         else {
            if (isStay)
            {
               tipMoveTime = Time.timeSinceLevelLoad + 2.0f;
               isStay = false;
            }
            if (Time.timeSinceLevelLoad > tipMoveTime)
            {
               position = hugeWave.position;
               position.x = hugeWave.position.x + tipSpeed * Time.deltaTime;
               hugeWave.position = position;
               if (hugeWave.position.x>15)
               {
                  isStay = true;
                  position = hugeWave.position;
                  position.x = tipOriginX;
                  hugeWave.position = position;
                  tipSpeed = tipSpeedPub;
                  isHugeActive = false;
               }
            }
         }
      }
      // Shrinks the new-high-score badge each frame by newScaleSpeed while its x scale is above
      // 0.65, with y copied from x; e.g. from 1.0 at 0.25 it goes 0.75, then 0.5, and stops.
      if (isShowNewScore && newHighScore){
         if (newHighScore.localScale.x > 0.65f)
         {
            Vector3 localScale = newHighScore.localScale;
            localScale.x = newHighScore.localScale.x - newScaleSpeed;
            newHighScore.localScale = localScale;

            localScale = newHighScore.localScale;
            localScale.y = newHighScore.localScale.x;
            newHighScore.localScale = localScale;
         }

      }

   }

   /// <summary>
   /// Only pauses a living player who is not already paused and not in the middle of the Clear
   /// banner; it mutes sound, freezes time and shows the panel with only the continue button.
   /// </summary>
   public virtual void PauseGame ()
   {
      if (!isPause && playerCol.playerLife>0 && !playerCol.isShowClear)
      {
         CurrentState.Text = "PAUSE";
         isPause = true;
         playerCol.DisableSound();
         // Time.timeScale stays at 0 until another button on this class sets it back to 1.
         Time.timeScale = 0;
         nextIcon.SetActiveRecursively(false);
         continueIcon.SetActiveRecursively(true);
         shopIcon.SetActiveRecursively(false);
         winBoard.SetActiveRecursively(false);
         
         Vector3 position = panelTr.position;
         position.x = 0;
         panelTr.position = position;
         playerCon.DisableButton();
         adControl.showAd();
      }
   }

   public virtual void MainMenu ()
   {
      // Time.timeScale is global and stays the same across scene loads, so it must be restored to
      // 1 here after a pause.
      Application.LoadLevel("map");
      Time.timeScale = 1;
   }

   public virtual void Retry ()
   {
      Application.LoadLevel(Application.loadedLevelName);
      Time.timeScale = 1;
   }

   /// <summary>
   /// Reverses PauseGame: it restores time and sound, moves the panel off-screen to x = -20 and
   /// re-enables the player's buttons.
   /// </summary>
   public virtual void Continue ()
   {
      Time.timeScale = 1;
      isPause = false;
      playerCol.PlaySound();
      Vector3 position = panelTr.position;
      position.x = -20;
      panelTr.position = position;
      playerCon.OnableButton();
      adControl.hideAd();
   }

   /// <summary>
   /// Advances to the next rank. Past rank 9 it moves to the next map's scene, and past map 3 it
   /// goes back to the map scene with mapID reset to 1; e.g. map 1 rank 9 becomes map 2 rank 1 and
   /// loads "level2".
   /// </summary>
   public virtual void Next ()
   {
      MapSelect.currentRank++;
      Time.timeScale = 1;
      if (MapSelect.currentRank>9)
      {
         MapSelect.currentRank = 1;
         MapSelect.mapID++;
         if (MapSelect.mapID < 4)
         {
            Application.LoadLevel("level" + MapSelect.mapID);
         }
         else {
            if (missionPC)
            {
               Vector3 position = missionPC.position;
               position.y = 10;
               missionPC.position = position;
            }
            MapSelect.mapID = 1;
            Application.LoadLevel("map");
         }
      }
      else {
         // Ranks within one map share a scene, so the same level is reloaded and reads the new
         // MapSelect.currentRank.
         Application.LoadLevel(Application.loadedLevelName);
      }
   }

   /// <summary>
   /// Runs 2 seconds after death. In adventure mode it only shows a loss with the shop option.
   /// Otherwise it shows the wave, score, time and gold, updates the per-map best wave and score,
   /// and saves those values.
   /// </summary>
   public virtual IEnumerator showDead ()
   {
      // Uses up one charge of the selected special bullet before the results are shown.
      FreshBasicBullet();
      yield return new WaitForSeconds(2);
      nextIcon.SetActiveRecursively(false);
      continueIcon.SetActiveRecursively(false);
      shopIcon.SetActiveRecursively(true);

      if (MenuControl.isAdventure)
      {
         winBoard.SetActiveRecursively(false);

         if (shopTip)
         {
            shopTip.SetActiveRecursively(true);
         }
         CurrentState.Text = "LOSE";
      }
      else {
         CurrentRank.Text = "Wave " + thisWave;
         CurrentState.Text = " ";
         winBoard.SetActiveRecursively(true);
         thisStar.gameObject.SetActiveRecursively(false);
         thisScore.Text = "Score:" + playerCol.score;
         // Whole seconds are split into minutes and seconds, e.g. 125.7 s gives 2'5".
         thisTime.Text = "Time:" + (Mathf.FloorToInt(Time.timeSinceLevelLoad) / 60 + "\'" + Mathf.FloorToInt(Time.timeSinceLevelLoad) % 60 + "\"");
         // Gold is the score times a factor that rises with map number, plus a per-wave bonus;
         // with auto-aim the factors are lower and the bonus is higher. For example, score 100 at
         // wave 5 on map 1 with auto-aim gives floor(110) + 65 = 175.
         if (MapSelect.isAutoAim)
         {
            if (MapSelect.mapID == 1)
            {
               thisFinalGold = Mathf.FloorToInt(playerCol.score * 1.1f) + thisWave * 13;
            }
            else if (MapSelect.mapID == 2)
            {
               thisFinalGold = Mathf.FloorToInt(playerCol.score * 1.2f) + thisWave * 13;
            }
            else {
               thisFinalGold = Mathf.FloorToInt(playerCol.score * 1.3f) + thisWave * 13;
            }
         }
         else {
            if (MapSelect.mapID == 1)
            {
               thisFinalGold = Mathf.FloorToInt(playerCol.score * 1.2f) + thisWave * 12;
            }
            else if (MapSelect.mapID == 2)
            {
               thisFinalGold = Mathf.FloorToInt(playerCol.score * 1.3f) + thisWave * 12;
            }
            else {
               thisFinalGold = Mathf.FloorToInt(playerCol.score * 1.4f) + thisWave * 12;
            }
         }
         thisGold.Text = "Gold:" + thisFinalGold;
         MenuControl.playerTotalGold = MenuControl.playerTotalGold + thisFinalGold;

         // Each map keeps its own best wave and best score; a new best score also sets isNewScore
         // so the badge appears at the end of this coroutine.
         switch(MapSelect.mapID)
         {
         case 1:
            if (thisWave>MenuControl.finalWave1)
            {
               MenuControl.finalWave1 = thisWave;
            }
            if (playerCol.score>MenuControl.highestScore1)
            {
               MenuControl.highestScore1 = playerCol.score;
               isNewScore = true;
               // The score is reported only when the network is reachable and PPYSocial.isPPYinit
               // is true; the local record is updated either way.
               if (Application.internetReachability!=NetworkReachability.NotReachable && PPYSocial.isPPYinit)
               {
                  OpenFeintController.ReportScore(1, MenuControl.highestScore1);
               }
            }
            break;
         case 2:
            if (thisWave>MenuControl.finalWave2)
            {
               MenuControl.finalWave2 = thisWave;
            }
            if (playerCol.score>MenuControl.highestScore2)
            {
               MenuControl.highestScore2 = playerCol.score;
               isNewScore = true;
               if (Application.internetReachability!=NetworkReachability.NotReachable && PPYSocial.isPPYinit)
               {
                  OpenFeintController.ReportScore(2, MenuControl.highestScore2);
               }
            }
            break;
         case 3:
            if (thisWave>MenuControl.finalWave3)
            {
               MenuControl.finalWave3 = thisWave;
            }
            if (playerCol.score>MenuControl.highestScore3)
            {
               MenuControl.highestScore3 = playerCol.score;
               isNewScore = true;
               if (Application.internetReachability!=NetworkReachability.NotReachable && PPYSocial.isPPYinit)
               {
                  OpenFeintController.ReportScore(3, MenuControl.highestScore3);
               }
            }
            break;
         }
         // Every tracked value is turned into a string, encrypted and stored under its own
         // PlayerPrefs key, whether or not it changed.
         tempToRe = securityCode.Encrypt((MenuControl.playerTotalGold).ToString());
         PlayerPrefs.SetString("zjb",tempToRe);
         tempToRe = securityCode.Encrypt(MenuControl.finalWave1.ToString());
         PlayerPrefs.SetString("zhyi",tempToRe);
         tempToRe = securityCode.Encrypt(MenuControl.highestScore1.ToString());
         PlayerPrefs.SetString("zgyi",tempToRe);
         tempToRe = securityCode.Encrypt(MenuControl.finalWave2.ToString());
         PlayerPrefs.SetString("zher",tempToRe);
         tempToRe = securityCode.Encrypt(MenuControl.highestScore2.ToString());
         PlayerPrefs.SetString("zger",tempToRe);
         tempToRe = securityCode.Encrypt(MenuControl.finalWave3.ToString());
         PlayerPrefs.SetString("zhsa",tempToRe);
         tempToRe = securityCode.Encrypt(MenuControl.highestScore3.ToString());
         PlayerPrefs.SetString("zgsa",tempToRe);
      }
      Vector3 position = panelTr.position;
      position.x = 0;
      panelTr.position = position;
      adControl.showAd();
      // The new-high-score badge appears 0.2 s after the panel, and Update then shrinks it.
      yield return new WaitForSeconds(0.2f);
      if (isNewScore)
      {
         newHighScore.gameObject.SetActiveRecursively(true);
         isShowNewScore = true;
      }
   }

   /// <summary>
   /// Shows the win panel, awards gold through CaculateGoldHonor, updates this rank's packed star
   /// digit and may prepare the next rank, advances the overall progress counter and saves it all.
   /// </summary>
   public virtual void showWin ()
   {
      FreshBasicBullet();
      CurrentState.Text = "WIN!";
      nextIcon.SetActiveRecursively(true);
      continueIcon.SetActiveRecursively(false);
      shopIcon.SetActiveRecursively(true);
      winBoard.SetActiveRecursively(true);
      thisScore.Text = "Score:" + playerCol.score;
      thisTime.Text = "Time:" + (Mathf.FloorToInt(Time.timeSinceLevelLoad) / 60 + "\'" + Mathf.FloorToInt(Time.timeSinceLevelLoad) % 60 + "\"");
      CaculateGoldHonor();
      thisGold.Text = "Gold:" + thisFinalGold;
      Vector3 position = panelTr.position;
      position.x = 0;
      panelTr.position = position;
      adControl.showAd();

      switch(MapSelect.mapID)
      {
      case 1:
         // Keeps the best star count per rank: the digit for the current rank is only replaced
         // when this run earned more stars.
         if (thisStarNum > CallRankState(MenuControl.rankLevel1,MapSelect.currentRank))
         {
            MenuControl.rankLevel1 = ChangeRankState(MenuControl.rankLevel1,MapSelect.currentRank,thisStarNum);
         }
         Debug.Log("MenuControl.rankLevel1"+MenuControl.rankLevel1);
         // A next rank whose digit is 5 is set to 0 once this rank is won; rank 9 is excluded
         // because its next rank belongs to the next map.
         if (CallRankState(MenuControl.rankLevel1,MapSelect.currentRank + 1) == 5 && MapSelect.currentRank<9)
         {
            MenuControl.rankLevel1 = ChangeRankState(MenuControl.rankLevel1,MapSelect.currentRank + 1,0);
         }
         Debug.Log("MenuControl.rankLevel1"+MenuControl.rankLevel1);
         // maxRankNum counts ranks across maps, 9 per map, so map 1 rank r matches when r equals
         // it, map 2 when r + 9 does and map 3 when r + 18 does. The achievement check runs before
         // the increment and so sees the old value.
         if (MapSelect.currentRank == MenuControl.maxRankNum)
         {
            UnlockAchive1();
            MenuControl.maxRankNum++;
         }
         break;
      case 2:
         if (thisStarNum > CallRankState(MenuControl.rankLevel2,MapSelect.currentRank))
         {
            MenuControl.rankLevel2 = ChangeRankState(MenuControl.rankLevel2,MapSelect.currentRank,thisStarNum);
         }
         if (CallRankState(MenuControl.rankLevel2,MapSelect.currentRank + 1) == 5 && MapSelect.currentRank<9)
         {
            MenuControl.rankLevel2 = ChangeRankState(MenuControl.rankLevel2,MapSelect.currentRank + 1,0);
         }
         if (MapSelect.currentRank + 9 == MenuControl.maxRankNum)
         {
            UnlockAchive2();
            MenuControl.maxRankNum++;
         }
         break;
      case 3:
         if (thisStarNum > CallRankState(MenuControl.rankLevel3,MapSelect.currentRank))
         {
            MenuControl.rankLevel3 = ChangeRankState(MenuControl.rankLevel3,MapSelect.currentRank,thisStarNum);
         }
         if (CallRankState(MenuControl.rankLevel3,MapSelect.currentRank + 1) == 5 && MapSelect.currentRank<9)
         {
            MenuControl.rankLevel3 = ChangeRankState(MenuControl.rankLevel3,MapSelect.currentRank + 1,0);
         }
         if (MapSelect.currentRank + 18 == MenuControl.maxRankNum)
         {
            UnlockAchive3();
            MenuControl.maxRankNum++;
         }
         break;
      }

      // Winning rank 9 of map 1 or 2 in adventure mode raises currentMaxLevel once, and subtracts
      // 5 from the next map's packed value; that lowers its rank-1 digit, e.g. from 5 to 0.
      if (MapSelect.currentRank == 9 && MenuControl.isAdventure)
      {
         if (MapSelect.mapID == 1 && MenuControl.currentMaxLevel == 1)
         {
            MenuControl.currentMaxLevel = 2;
            MenuControl.rankLevel2 =MenuControl.rankLevel2 - 5;
         }
         if (MapSelect.mapID == 2 && MenuControl.currentMaxLevel == 2)
         {
            MenuControl.currentMaxLevel = 3;
            MenuControl.rankLevel3 =MenuControl.rankLevel3 - 5;
         }
      }

      // All rank data and the gold total are re-encrypted and saved after every win.
      tempToRe = securityCode.Encrypt(MenuControl.rankLevel1.ToString());
      PlayerPrefs.SetString("cjyi",tempToRe);
      tempToRe = securityCode.Encrypt(MenuControl.rankLevel2.ToString());
      PlayerPrefs.SetString("cjer",tempToRe);
      tempToRe = securityCode.Encrypt(MenuControl.rankLevel3.ToString());
      PlayerPrefs.SetString("cjsa",tempToRe);
      tempToRe = securityCode.Encrypt(MenuControl.currentMaxLevel.ToString());
      PlayerPrefs.SetString("cjs",tempToRe);
      tempToRe = securityCode.Encrypt(MenuControl.maxRankNum.ToString());
      PlayerPrefs.SetString("zdg",tempToRe);
      tempToRe = securityCode.Encrypt(MenuControl.playerTotalGold.ToString());
      PlayerPrefs.SetString("zjb",tempToRe);
   }

   /// <summary>
   /// Reports an achievement only when maxRankNum, before its increment in showWin, is one of the
   /// listed counts; without network access or when PPYSocial.isPPYinit is false it returns at
   /// once.
   /// </summary>
   public virtual void UnlockAchive1 ()
   {
      if (Application.internetReachability==NetworkReachability.NotReachable || !PPYSocial.isPPYinit)
      {
         return;
      }
      switch(MenuControl.maxRankNum)
      {
         case 1:
            OpenFeintController.ReportAchive(1347, "CameraPivot", "onUnlock");
            break;
         case 4:
            OpenFeintController.ReportAchive(1348, "CameraPivot", "onUnlock");
            break;
         case 7:
            OpenFeintController.ReportAchive(1349, "CameraPivot", "onUnlock");
            break;
         case 9:
            OpenFeintController.ReportAchive(1350, "CameraPivot", "onUnlock");
            break;
      }
   }

   public virtual void UnlockAchive2 ()
   {
      if (Application.internetReachability==NetworkReachability.NotReachable || !PPYSocial.isPPYinit)
      {
         return;
      }
      switch(MenuControl.maxRankNum)
      {
         case 12:
            OpenFeintController.ReportAchive(1351, "CameraPivot", "onUnlock");
            break;
         case 15:
            OpenFeintController.ReportAchive(1352, "CameraPivot", "onUnlock");
            break;
         case 18:
            OpenFeintController.ReportAchive(1353, "CameraPivot", "onUnlock");
            break;
      }
   }

   public virtual void UnlockAchive3 ()
   {
      if (Application.internetReachability==NetworkReachability.NotReachable || !PPYSocial.isPPYinit)
      {
         return;
      }
      switch(MenuControl.maxRankNum)
      {
         case 21:
            OpenFeintController.ReportAchive(1354, "CameraPivot", "onUnlock");
            break;
         case 23:
            OpenFeintController.ReportAchive(1355, "CameraPivot", "onUnlock");
            break;
         case 24:
            OpenFeintController.ReportAchive(1356, "CameraPivot", "onUnlock");
            break;
         case 25:
            OpenFeintController.ReportAchive(1357, "CameraPivot", "onUnlock");
            break;
         case 26:
            OpenFeintController.ReportAchive(1358, "CameraPivot", "onUnlock");
            break;
         case 27:
            OpenFeintController.ReportAchive(1359, "CameraPivot", "onUnlock");
            break;
      }
   }

   /// <summary>
   /// When the app goes to the background during play, it pauses the game so it is paused on
   /// return; after the end screen (isShowOnce false) it does nothing.
   /// </summary>
   public virtual void OnApplicationPause (bool pause)
   {
      if (pause && isShowOnce)
      {
         PauseGame();
      }
   }

   /// <summary>
   /// Reads decimal digit whichRank (1-based from the units place) of the packed value. For
   /// example, rankLevel 3215 with whichRank 2 is divided by 10 once to 321, and 321 % 10 gives 1.
   /// </summary>
   public virtual int CallRankState (int rankLevel, int whichRank)
   {
      int i;
      for (i=1; i<whichRank; i++)
      {
         rankLevel /= 10;
      }
      return rankLevel%10;
   }

   /// <summary>
   /// Replaces one decimal digit of the packed value by subtracting the old digit and adding the
   /// new one at the same place. For example, 3215 with whichRank 2 and stateNum 3 gives 3215 -
   /// 1*10 + 3*10 = 3235. stateNum should be 0 to 9, or it carries into the next digit.
   /// </summary>
   public virtual int ChangeRankState (int rankLevel, int whichRank, int stateNum)
   {
      int originState = CallRankState(rankLevel,whichRank);
      int changeNum = 1;
      for (int i=1; i<whichRank; i++)
      {
         changeNum *= 10;
      }
      rankLevel = rankLevel - originState * changeNum + stateNum * changeNum;
      Debug.Log("ChangeRankState"+rankLevel);
      return rankLevel;
   }

   /// <summary>
   /// Chooses stars and a gold multiplier. 3 stars (x1.3) need no lives lost. 2 stars (x1.1) need
   /// fewer than 3 lives lost and a finish within thisBestTime + 10 seconds. Anything else gets 1
   /// star (x1.0). For example, thisBasicGold 200 with 2 stars gives floor(220) = 220 gold, which
   /// is also added to the total.
   /// </summary>
   public virtual void CaculateGoldHonor ()
   {
      if (MenuControl.MaxLifeNum - playerCol.playerLife==0)
      {
         mutiply = 1.3f;
         thisStarNum = 3;
         thisStar.SetToggleState("3");
      }
      else if (Time.timeSinceLevelLoad <= (thisBestTime + 10) && MenuControl.MaxLifeNum - playerCol.playerLife < 3)
      {
         mutiply = 1.1f;
         thisStarNum = 2;
         thisStar.SetToggleState("2");
      }
      else {
         mutiply = 1.0f;
         thisStarNum = 1;
         thisStar.SetToggleState("1");
      }
      thisFinalGold = Mathf.FloorToInt(thisBasicGold * mutiply);
      MenuControl.playerTotalGold = MenuControl.playerTotalGold + thisFinalGold;
   }

   public virtual void OpenShop ()
   {
      MenuControl.isShop = true;
      Time.timeScale = 1;
      Application.LoadLevel("map");
   }

   /// <summary>
   /// A special bullet type uses up one charge each time a level ends. When the charges run out, it
   /// falls back to type 0. The new count and the selected type are saved.
   /// </summary>
   public virtual void FreshBasicBullet ()
   {
      // Type 0 uses no charge, and unknown ids fall to default; in both cases only the selected
      // type is saved below.
      switch(MenuControl.currentBBID)
      {
      case 0:
         break;
      case 1:
         MenuControl.currentBRNum--;
         if (MenuControl.currentBRNum<1)
         {
            MenuControl.currentBBID = 0;
         }
         tempToRe = securityCode.Encrypt(MenuControl.currentBRNum.ToString());
         PlayerPrefs.SetString("hlzd",tempToRe);
         break;
      case 2:
         MenuControl.currentFireNum--;
         if (MenuControl.currentFireNum<1)
         {
            MenuControl.currentBBID = 0;
         }
         tempToRe = securityCode.Encrypt(MenuControl.currentFireNum.ToString());
         PlayerPrefs.SetString("hyzd",tempToRe);
         break;
      case 3:
         MenuControl.currentWaveNum--;
         if (MenuControl.currentWaveNum<1)
         {
            MenuControl.currentBBID = 0;
         }
         tempToRe = securityCode.Encrypt(MenuControl.currentWaveNum.ToString());
         PlayerPrefs.SetString("bgzd",tempToRe);
         break;
      case 4:
         MenuControl.currentGreenNum--;
         if (MenuControl.currentGreenNum<1)
         {
            MenuControl.currentBBID = 0;
         }
         tempToRe = securityCode.Encrypt(MenuControl.currentGreenNum.ToString());
         PlayerPrefs.SetString("lszd",tempToRe);
         break;
      case 5:
         MenuControl.currentSandanNum--;
         if (MenuControl.currentSandanNum<1)
         {
            MenuControl.currentBBID = 0;
         }
         tempToRe = securityCode.Encrypt(MenuControl.currentSandanNum.ToString());
         PlayerPrefs.SetString("sdzd",tempToRe);
         break;
      default:
         break;
      }
      // The selected type is saved on every call, including when it was just reset to 0.
      tempToRe = securityCode.Encrypt(MenuControl.currentBBID.ToString());
      PlayerPrefs.SetString("jbzd",tempToRe);

   }
}
