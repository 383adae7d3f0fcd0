using UnityEngine;

[System.Serializable]
public class OpenFeintController: MonoBehaviour
{

	public new void Start(){

	}

	public new void Init(){	

	}
	
	public static new void ViewDashboard (){
	}

	public static new void ReportAchive (int achiveID,string obj,string callback){
		PPY.UnlockAchievement(achiveID,obj,callback);
	}



	public static new void ReportScore (int leaderboard,int score){
		// Leaderboard numbers other than 1 to 3 are ignored.
		if(leaderboard==1){
			PPY.SetScore(score,"scene1");
		}else if(leaderboard==2){
			PPY.SetScore(score,"scene2");
		}else if(leaderboard==3){
			PPY.SetScore(score,"scene3");
		}

	}

	
}
