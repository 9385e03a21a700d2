/*
 * Polls a tournament server over HTTP POST to learn whether the quarter or final elimination round
 * has finished, then posts a new active state code to the main controller table.
 * checkIsQuarterRacesIsDone and checkIsFinalRacesIsDone start coroutines that each post a player
 * table name to the elimination-check script and parse the reply as an integer. On the expected
 * value they run setStateQuarterRoundIsDone. That coroutine first requests the current active
 * code, then posts the new code if the PlayerPrefs tournament-over flag is 1, the caller passed
 * the over flag, or the code is 6.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BBTorneoControllerOnGameController : MonoBehaviour {

	[HideInInspector]
	public string URL_chech_number_of_record_in_table_filtered_uniqid = "http://www.tournament-server.example/showjumping2d/chech_number_of_record_in_table_filtered_uniqid.php";

	private string URL_check_if_elimination_round_is_done="http://www.tournament-server.example/showjumping2d/check_if_elimination_round_is_done.php";
	private string URL_set_main_torneo_controller_state_code = "http://www.tournament-server.example/showjumping2d/set_main_torneo_controller_state_code.php";

	/// <summary>
	/// Each table name is sent as the "mytable" form field, so the server scripts choose the table
	/// from it.
	/// </summary>
	private string torneo_main_controllerTable="torneo_main_controller";
	private string group_Quarter_playerTable="torneo_quarter_players";
	private string group_Final_playerTable = "torneo_final_players";

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator _checkIsFinalRacesIsDone ()
	{
		string _url = URL_check_if_elimination_round_is_done;
		string _table = group_Final_playerTable;
		int _result = 0;

		WWWForm form = new WWWForm ();
		form.AddField ("mytable", _table);

		WWW www = new WWW (_url, form);
		
		yield return www;
		
		// Network errors are only logged; the round is treated as not done and no state is
		// written.
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("[--------------> BBTorneoControllerOnGameController][_checkIsFinalRacesIsDone][WWW ERROR] ******  ****** : " + www.error);
		} else {
			Debug.Log ("[--------------> BBTorneoControllerOnGameController][_checkIsFinalRacesIsDone][SUCCESS] ******  ****** : " + www.text);
			// int.Parse throws on a non-integer reply, which ends the coroutine before any state
			// write.
			_result = int.Parse(www.text);

			// Only a reply of 2 from the final-players table ends the tournament; any other value
			// changes nothing.
			if(_result == 2){
				Debug.Log("[--------------> BBTorneoControllerOnGameController][_checkIsFinalRacesIsDone][SUCCESS] ******************** F I N I T O *****************************");
				BBStaticVariableTorneo.isTournamentOver = true;
				// The flag is stored before the state coroutine runs, so that coroutine takes its
				// first branch and writes code 7.
				PlayerPrefs.SetInt("isTournamentOver",1);

				// Yielding on the nested coroutine keeps this one alive until the state write
				// finishes.
				yield return StartCoroutine(setStateQuarterRoundIsDone(7,true));
			}
		}		 
	}

	IEnumerator checkIfQuarterRoundIsDone ()
	{
		string _url = URL_check_if_elimination_round_is_done;
		string _table = group_Quarter_playerTable;
		int _result = 0;
		
		WWWForm form = new WWWForm ();
		form.AddField ("mytable", _table);
		
		WWW www = new WWW (_url, form);
		
		yield return www;
		
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("[--------------> BBTorneoControllerOnGameController][checkIfQuarterRoundIsDone][WWW ERROR] ******  ****** : " + www.error);
		} else {
			Debug.Log ("[--------------> BBTorneoControllerOnGameController][checkIfQuarterRoundIsDone][SUCCESS] ******  ****** : " + www.text);
			_result = int.Parse(www.text);
			
			// A reply of 4 from the quarter-players table triggers code 6; it is not yielded, so
			// this coroutine ends without waiting.
			if(_result == 4){
				StartCoroutine(setStateQuarterRoundIsDone(6,false));
			}
		}	
	}

	IEnumerator setStateQuarterRoundIsDone(int theCode,bool isTournamentOver)
	{
		string activeCodeFromDB = null;
		
		string URL_get_main_torneo_active_code = "http://www.tournament-server.example/showjumping2d/get_main_torneo_active_code.php";
		
		WWWForm formGAC = new WWWForm ();
		formGAC.AddField ("mytable", torneo_main_controllerTable);
		
		WWW wwwGAC = new WWW (URL_get_main_torneo_active_code, formGAC);
		
		yield return wwwGAC;
		
		if (!string.IsNullOrEmpty (wwwGAC.error)) { 
			Debug.Log("[>>>>>>>>>>>1>>>>>>>>>>>>*************BBTorneoControllerOnGameController][setCanStartEliminationRaces URL_set_main_torneo_controller_state_code >>>>>>>>>>>>>>>>***URL_get_main_torneo_active_code***][WWW ERROR] : "+wwwGAC.error);
		} else {
			Debug.Log("[>>>>>>>>>>>>>>>>>>>>2>>>*************BBTorneoControllerOnGameController][setCanStartEliminationRaces] URL_set_main_torneo_controller_state_code >>>>>>>>>>>>>>>>>>***URL_get_main_torneo_active_code*** [SUCCESS] : "+wwwGAC.text);
			activeCodeFromDB = wwwGAC.text;
			// A flag of 1 left from an earlier run also sends any later call down this branch,
			// whatever code it carries.
			if(PlayerPrefs.GetInt("isTournamentOver") == 1){
				string _url = URL_set_main_torneo_controller_state_code;
				WWWForm form = new WWWForm ();
				form.AddField ("mytable", torneo_main_controllerTable);
				form.AddField ("torneo_active_code", theCode);
				WWW www = new WWW (_url, form);
				
				yield return www;
				
				if (!string.IsNullOrEmpty (www.error)) {
					Debug.Log("[>>>>>>>>>>>>>>>>>>>3>>>>******isTournamentOver == 1 *******BBTorneoControllerOnGameController][setCanStartEliminationRaces URL_set_main_torneo_controller_state_code][WWW ERROR] : "+www.error);
				} else {
					Debug.Log("[>>>>>>>>>>>>>>>>>>>4>>>>*****isTournamentOver == 1 ********BBTorneoControllerOnGameController][setCanStartEliminationRaces] URL_set_main_torneo_controller_state_code [SUCCESS] : "+www.text);
				}
			}else if(isTournamentOver || theCode == 6){
				string _url = URL_set_main_torneo_controller_state_code;
				WWWForm form = new WWWForm ();
				form.AddField ("mytable", torneo_main_controllerTable);
				form.AddField ("torneo_active_code", theCode);
				WWW www = new WWW (_url, form);
				
				yield return www;
				
				if (!string.IsNullOrEmpty (www.error)) {
					Debug.Log("[>>>>>>>>>>>>>>>>>>>3>>>>*************BBTorneoControllerOnGameController][setCanStartEliminationRaces URL_set_main_torneo_controller_state_code][WWW ERROR] : "+www.error);
				} else {
					Debug.Log("[>>>>>>>>>>>>>>>>>>>4>>>>*************BBTorneoControllerOnGameController][setCanStartEliminationRaces] URL_set_main_torneo_controller_state_code [SUCCESS] : "+www.text);
				}
			}
		}
	}
	
	/// <summary>
	/// Each call starts a new coroutine, so repeated calls send overlapping requests.
	/// </summary>
	void checkIsFinalRacesIsDone ()
	{
		StartCoroutine (_checkIsFinalRacesIsDone());
	}
	
	void checkIsQuarterRacesIsDone ()
	{
		StartCoroutine (checkIfQuarterRoundIsDone ());
	}
}
