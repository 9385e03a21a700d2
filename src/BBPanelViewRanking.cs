using UnityEngine;
using System.Collections;

/// <summary>
/// Ranking panel inside the menu's ranking window: while it is shown, the course buttons ask it
/// for that course's ranking on the score server, for the level chosen last, best first.
/// </summary>
public class BBPanelViewRanking : MonoBehaviour
{
	public string URLGetRanking = "http://www.scoreserver.example/showjumping2d/get_ranking.php";
	public UILabel LabelRanking;

	void OnEnable(){
		BBStaticVariable.isRankingButtonCommand=true;
	}

	void OnDisable(){
		BBStaticVariable.isRankingButtonCommand=false;
	}

	void gotSelectedForRanking(string course){
		StartCoroutine(getRanking(course));
	}

	IEnumerator getRanking(string course){

		// The table is named as BBGameController names it.
		string table="level_"+BBStaticVariable.currentLevelNAME_Code+"_"+course;
		if(PlayerPrefs.GetInt("useTESTDb")==1){
			table="level_1_test";
		}
		if(BBStaticVariable.currentLevelCourseIS_2D){
			table=table+"_2d";
		}

		WWWForm form = new WWWForm();
		form.AddField("mytable", table);

		WWW www = new WWW(URLGetRanking, form);
		yield return www;

		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log("[BBPanelViewRanking][getRanking] ERROR : "+www.error);
		}else{
			LabelRanking.text="Ranking\nJumping Course "+course+"\n"+www.text;
		}
	}
}
