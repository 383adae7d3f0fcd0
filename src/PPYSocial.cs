/*
 * Picks one of three share messages at random and passes it to PPY.ShowRecommendMyApp, but only
 * while online and while the static isPPYinit, which MenuControl sets, is true.
 */
using UnityEngine;

[System.Serializable]
public class PPYSocial:MonoBehaviour
{
	public static bool isPPYinit=false;

	string reMessage1="Weapon Chicken is an amazing game";
	string reMessage2="Weapon Chicken is so exciting!";
	string reMessage3="Crazy shooting!Enjoy the Weapon Chicken!!!";
	string reMessage;
	
	
	public void ClickShare(){
			// Random.value lies in [0,1]. Values up to 0.3 pick the first message, values below
			// 0.6 pick the second, and the rest pick the third, a split of about 30/30/40.
			float tempNum=Random.value;
			if(tempNum<=0.3f){
				reMessage=reMessage1; 
			}else if(tempNum>0.3f && tempNum<0.6f){
				reMessage=reMessage2;
			}else{
				reMessage=reMessage3;
			}
		if(Application.internetReachability!=NetworkReachability.NotReachable && isPPYinit){
			PPY.ShowRecommendMyApp(reMessage);
		}
	}


}
