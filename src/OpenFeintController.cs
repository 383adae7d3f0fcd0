/*
 * Static wrappers that forward achievement unlocks and scores to PPY. Start, Init and
 * ViewDashboard are empty.
 */
using UnityEngine;

[System.Serializable]
public class OpenFeintController: MonoBehaviour
{

	public void Start(){

	}

	public void Init(){	

	}
	
	public static void ViewDashboard (){
	}

	public static void ReportAchive (int achiveID,string obj,string callback){
		PPY.UnlockAchievement(achiveID,obj,callback);
	}



	/// <summary>
	/// Leaderboards 1 to 3 map to "scene1" through "scene3", and any other number is ignored.
	/// </summary>
	public static void ReportScore (int leaderboard,int score){
		if(leaderboard==1){
			PPY.SetScore(score,"scene1");
		}else if(leaderboard==2){
			PPY.SetScore(score,"scene2");
		}else if(leaderboard==3){
			PPY.SetScore(score,"scene3");
		}

	}

	
}
