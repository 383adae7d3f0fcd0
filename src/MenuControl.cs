/*
 * Loads saved progress into static fields that outlive this scene, sends menu buttons to the "map"
 * scene with mode flags set, and runs the tutorial panels and the Escape key. Start reads each
 * value as an encrypted PlayerPrefs string through SecurityCode, uses a default when the decrypted
 * text is "N/A", and parses it as an int. The panels tu1 and tu2 are shown by moving them down to
 * a visible height and hidden by moving them up to y 10. isInTur and tempTimeEscape, both set by
 * the panel methods, decide in Update whether Escape quits or closes a panel. Start and Openopen
 * both require network reachability and the stored flag isPPYinitFirst before calling PPY.Init.
 */
using UnityEngine;

[System.Serializable]
public class MenuControl: MonoBehaviour
{

	public static bool isShop;
	public static int playerTotalGold=100;
	public static bool isAdventure=true;
	public Transform tu1;
	public Transform tu2;
	public static int currentMaxLevel=1;
	public static int maxRankNum=1;
	string tempStr;
	bool isInTur=false;
	float tempTimeEscape=0f;
	public static int finalWave1=0;
	public static int highestScore1=0;
	
	public static int finalWave2=0;
	public static int highestScore2=0;
	
	public static int finalWave3=0;
	public static int highestScore3=0;
	public static int currentBRNum=0;
	public static int currentFireNum=0;
	public static int currentWaveNum=0;
	public static int currentGreenNum=0;
	public static int currentSandanNum=0;
	
	public static int ShowRateGameNum=0;
	public static bool isInitial=false;
	public static int MaxLifeNum=3;

	public static int currentBBID=0;
	public static int rankLevel1=1555555550;
	public static int rankLevel2=1555555555;
	public static int rankLevel3=1555555555;
	public static int isPPYinitFirst=0;
	SecurityCode securityCode;

	public void Start(){
		
		securityCode= new SecurityCode();
		// Static fields outlive this component, so once isInitial is set a reloaded menu keeps the
		// in-memory values instead of rereading settings. securityCode is still created first because
		// Openopen needs it on every load.
		if(isInitial==true)return;
		// Each key follows the same pattern. A decrypted value of "N/A" falls back to the default
		// on the next line, and any other non-numeric text makes int.Parse throw, which ends Start
		// before the remaining keys are read.
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("jbzd"));
		if(tempStr=="N/A")tempStr="0";
		currentBBID=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("hlzd"));
		if(tempStr=="N/A")tempStr="0";
		currentBRNum=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("hyzd"));
		if(tempStr=="N/A")tempStr="0";
		currentFireNum=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("bgzd"));
		if(tempStr=="N/A")tempStr="0";
		currentWaveNum=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("lszd"));
		if(tempStr=="N/A")tempStr="0";
		currentGreenNum=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("sdzd"));
		if(tempStr=="N/A")tempStr="0";
		currentSandanNum=int.Parse(tempStr);
		
		// These defaults match the field initialisers: 3 lives, 100 gold, and 1 for max level and
		// rank.
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("sms"));
		if(tempStr=="N/A")tempStr="3";
		MaxLifeNum=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zjb"));
		if(tempStr=="N/A")tempStr="100";
		playerTotalGold=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("cjs"));
		if(tempStr=="N/A")tempStr="1";
		currentMaxLevel=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zdg"));
		if(tempStr=="N/A")tempStr="1";
		maxRankNum=int.Parse(tempStr);		
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("pfz"));
		if(tempStr=="N/A")tempStr="0";
		ShowRateGameNum=int.Parse(tempStr);
		// This is the only key written back when it is absent, so a stored "0" exists before
		// Openopen later changes it to "1".
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("mgc"));
		if(tempStr=="N/A"){
			tempStr="0";
			PlayerPrefs.SetString("mgc",securityCode.Encrypt("0"));
		}
		isPPYinitFirst=int.Parse(tempStr);

		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("cjyi"));
		if(tempStr=="N/A")tempStr="1555555550";
		rankLevel1=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("cjer"));
		if(tempStr=="N/A")tempStr="1555555555";
		rankLevel2=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("cjsa"));
		if(tempStr=="N/A")tempStr="1555555555";
		rankLevel3=int.Parse(tempStr);
		
		// Final wave and highest score are stored in three pairs, one pair per suffix 1 to 3, and
		// each defaults to 0.
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zhyi"));
		if(tempStr=="N/A")tempStr="0";
		finalWave1=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zgyi"));
		if(tempStr=="N/A")tempStr="0";
		highestScore1=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zher"));
		if(tempStr=="N/A")tempStr="0";
		finalWave2=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zger"));
		if(tempStr=="N/A")tempStr="0";
		highestScore2=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zhsa"));
		if(tempStr=="N/A")tempStr="0";
		finalWave3=int.Parse(tempStr);
		tempStr=securityCode.Decrypt(PlayerPrefs.GetString("zgsa"));
		if(tempStr=="N/A")tempStr="0";
		highestScore3=int.Parse(tempStr);

		adControl.iniAdControl();
		// PPY is started here only after Openopen has stored a nonzero flag on some earlier run
		// and the device is online. Otherwise isPPYinit is cleared so that Openopen starts PPY on
		// demand.
		if(isPPYinitFirst!=0 && Application.internetReachability!=NetworkReachability.NotReachable){
			PPY.Init();
			PPYSocial.isPPYinit=true;
		}
		else{
			PPYSocial.isPPYinit=false;
		}

	}
	
	

	public void Update()
	{
		// Escape is ignored for the first 0.7 s after the level loads.
		if(Time.timeSinceLevelLoad>0.7f && Input.GetKey (KeyCode.Escape)){
			// GetKey reports a held key. Outside a tutorial, any frame within 0.8 s of the last
			// BackTu calls BackTu again and moves tempTimeEscape forward. So holding Escape never
			// quits: quitting needs a fresh press at least 0.8 s after the key was last held.
			if(!isInTur && Time.timeSinceLevelLoad>tempTimeEscape+0.8f){
				Application.Quit();
			}else{	
				BackTu();
			}
		}
	}
	
	
	public void ClickCircle(){

		isAdventure=true;
		// isAdventure is static, so its value is still set after the scene changes.
		Application.LoadLevel("map");
	}
	
	public void ClickSurvival(){

		isAdventure=false;
		Application.LoadLevel("map");
	}
	
	public void ClickShop(){

		isShop=true;
		adControl.hideAd();
		Application.LoadLevel("map");
	}
	
	
	
	/// <summary>
	/// This clears every key, including "mgc", but the static fields keep their current values
	/// until they are read again.
	/// </summary>
	public void DeleteData(){
		PlayerPrefs.DeleteAll ();
		
	}
	
	
	public void ShowTu1(){
		float low=1.65f;
		Vector3 temp=tu1.position;
		temp.y= low;
		tu1.position = temp;
		isInTur=true;
	}

	public void ShowTu2(){
		float low=1.8f;
		Vector3 temp=tu2.position;
		temp.y= low;
		tu2.position = temp;
		isInTur=true;
	}

	/// <summary>
	/// Both panels are hidden together. The current time is recorded as the start of the Escape
	/// grace period.
	/// </summary>
	public void BackTu(){
		float low=10;
		Vector3 temp=tu2.position;
		temp.y= low;
		tu2.position = temp;
		temp=tu1.position;
		temp.y= low;
		tu1.position = temp;
		isInTur=false;
		tempTimeEscape=Time.timeSinceLevelLoad;
	}

	
	public void More(){
		Application.OpenURL("market://search?q=pub:JalteFen");
		
		Debug.Log("Application.OpenURL");
	}

	/// <summary>
	/// Nothing happens while offline. The first online call stores an encrypted "1" under "mgc", so
	/// later launches start PPY in Start. Later calls start PPY if it has not been started yet, and
	/// otherwise open its home UI.
	/// </summary>
	public void Openopen(){


		if(Application.internetReachability!=NetworkReachability.NotReachable){
			if(isPPYinitFirst==0){//第一次联网
				isPPYinitFirst=1;
				tempStr=securityCode.Encrypt("1");
				PlayerPrefs.SetString("mgc",tempStr);
				PPYSocial.isPPYinit=true;
				PPY.Init();
			}else{//已不是第一次了
				if(!PPYSocial.isPPYinit){
					PPY.Init();
					PPYSocial.isPPYinit=true;
				}
				else{
					PPY.ShowSocial (PPY.UI_HOME);
				}
			}
		}
	}

	
}
