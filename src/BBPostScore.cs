using UnityEngine;
using System.Collections;

/// <summary>
/// The course's online score on the score server: the table's best, that is lowest, score before
/// the race and the player's score posted after it.
/// </summary>
public class BBPostScore : MonoBehaviour
{
	public string URLGetBestScore = "http://www.scoreserver.example/showjumping2d/get_best_score.php";
	public string URLPostScore = "http://www.scoreserver.example/showjumping2d/insert_score.php";
	public UILabel LabelWorldBest;

	/// <summary>
	/// Stay empty when the table has no score or the request fails.
	/// </summary>
	public string bestScore=string.Empty;
	public string bestNick=string.Empty;
	public string bestIniqueId=string.Empty;
	public bool postScoreResult=false;

	public void getBestScoreMessage(string table){
		StartCoroutine(_getBestScoreMessage(table));
	}

	IEnumerator _getBestScoreMessage(string table){

		WWWForm form = new WWWForm();
		form.AddField("mytable", table);

		WWW www = new WWW(URLGetBestScore, form);
		yield return www;

		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log("[BBPostScore][getBestScoreMessage] ERROR : "+www.error);
		}else{
			// score:unique_id:nickname, the nickname last since it may hold ':'
			string[] best=www.text.Trim().Split(new char[]{':'},3);
			if(best.Length==3){
				bestScore=best[0];
				bestIniqueId=best[1];
				bestNick=best[2];
			}
			Debug.Log("[BBPostScore][getBestScoreMessage] "+table+" : "+www.text);
		}
	}

	public IEnumerator postScoreMessage(int score,string table){

		postScoreResult=false;

		WWWForm form = new WWWForm();
		form.AddField("mytable", table);
		form.AddField("score", score);
		form.AddField("nickname", PlayerPrefs.GetString("PlayerNickName"));
		form.AddField("unique_id", PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER"));

		WWW www = new WWW(URLPostScore, form);
		yield return www;

		postScoreResult=string.IsNullOrEmpty(www.error) && www.text.Trim()=="1";
		Debug.Log("[BBPostScore][postScoreMessage] "+table+" : "+www.text+" "+www.error);
	}

	void showWorldBestlabel(){
		if(!string.IsNullOrEmpty(bestScore)){
			LabelWorldBest.text="World Best\n"+bestNick+" : "+bestScore;
		}
	}
}
