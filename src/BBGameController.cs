/*
 * Runs one horse jumping race scene. Start builds the course, either from saved custom slots or
 * from a level object, and derives the score table name; unless the course is custom, it asks
 * BBPostScore for the best score and later downloads the best player's recording. Messages from
 * other objects then drive the race: startRace counts the control triggers and starts the seconds
 * timer, gotRaceControl checks that triggers arrive in order, gotPenalty adds penalties, and
 * stopRace validates the run, computes the score and saves it locally and online. Torneo races
 * also report the result through setTorneoDATA, which chains to updateTorneoDATA_bookingTable.
 * Shared flags such as raceOnGoing, isReplayingRace, gotEndRaceDone and isMaxScore decide which of
 * these steps run.
 */
using UnityEngine;
using System.Collections;

public class BBGameController : MonoBehaviour {
	
	/// <summary>
	/// Slot markers for a custom course. Slot i's x and z place the obstacle saved under
	/// "createItem_"+i, so indices 1 to 22 must exist; index 0 is not used.
	/// </summary>
	public GameObject[] myCreateObstacleList;
	/// <summary>
	/// Obstacle prefabs indexed by the number j in a saved "ostacolo_"+j+"(Clone)" name, with j
	/// from 1 to 22.
	/// </summary>
	public GameObject[] myCreateObstaclePrefabList;

	/// <summary>
	/// One obstacle prefab per course number, instantiated in Start for every course except 0.
	/// </summary>
	public GameObject[] obstacleLevelList;
	public GameObject[] percorsoLevelList;	// metto tutte le possibilità qui e caricherò quella che mi serve
	public Animation openGateAni;
	public Animation openGateRitornoAni;
	public UILabel LabelPenaltyCounter;
	public UILabel LabelSecondsCounter;
	public UILabel LabelMESSAGE_HIDE;
	public GameObject ButtonOK_GOTOMAIN_MENU;
	public UILabel LabelLEVEL_INFO;
	/// <summary>
	/// True from startRace until stopRace. gotPenalty counts only while it is set, and outside
	/// Torneo races showPlayBestPlayerButton changes nothing while it is set.
	/// </summary>
	bool raceOnGoing=false;
	int currentSeconds=0;
	/// <summary>
	/// In stopRace each penalty adds 4 to the final score.
	/// </summary>
	public int penaltyCounter=0;
	/// <summary>
	/// Number of control triggers the run must pass, counted in startRace.
	/// </summary>
	int currentRaceObstacleNumber;
	GameObject BeforeStartWindow;
	public GameObject DuringGameWindow;
	public GameObject AfterGameWindow;
	public GameObject recordingSystem;
	/// <summary>
	/// Set by the replay buttons. While it is true, startRace, gotRaceControl and gotPenalty do
	/// nothing, and stopRace saves no score or progress.
	/// </summary>
	bool isReplayingRace=false;
	public GameObject playerHanoverian;
	public GameObject playerArabian;
	public bool is2DRACE=false;
	public bool wantRecord=true;

	bool isGamePaused=false;
	GameObject LabelGamePaused;
	public GameObject mobileButtonsSX;
	public GameObject mobileButtonsHorizontal;
	GameObject ButtonPLAY_BEST_PLAYER;
	public GameObject goToMenuButton;
	public GameObject MobileCommand;
	public GameObject ButtonSTART_RACE;

	GameObject LabelPLEASE_WAIT;
	public GameObject LabelISTournamentRACE;

	/// <summary>
	/// Server table name built in Start. It is used for the best-score lookup, for posting the
	/// score and for uploading and downloading recordings.
	/// </summary>
	public string currentTableForScore=string.Empty;

	/// <summary>
	/// Set after the first valid finish, so any later stopRace call returns before scoring again.
	/// </summary>
	bool gotEndRaceDone=false;
	/// <summary>
	/// Marks the run as a new best; saveWebDataScore uploads the recording only when this is set.
	/// </summary>
	bool isMaxScore=false;

	/// <summary>
	/// Rebuilds a player-made course from PlayerPrefs. For each slot from 1 to 22 it reads the
	/// saved item name, finds the prefab whose name matches "ostacolo_"+j+"(Clone)", and places a
	/// copy at that slot. Empty or unmatched slots create nothing. Example: "createItem_5" holding
	/// "ostacolo_3(Clone)" puts a copy of myCreateObstaclePrefabList[3] at myCreateObstacleList[5].
	/// </summary>
	void createMyCreateLevel(){
		
		Debug.Log("******************************* createMyCreateLevel *****************************");
		
		string currentItemCreated=PlayerPrefs.GetString("createItem_"+1);
		
		for(int i=1;i<23;i++){			
			Debug.Log(i+" - "+PlayerPrefs.GetString("createItem_"+i));
			currentItemCreated=PlayerPrefs.GetString("createItem_"+i);

			for(int j=1;j<23;j++){
				if(currentItemCreated=="ostacolo_"+j+"(Clone)"){
					Debug.Log("creating : "+myCreateObstaclePrefabList[j].name);
					GameObject temp=(GameObject)Instantiate(myCreateObstaclePrefabList[j]);
					// Only x and z come from the slot marker; y keeps the prefab's own height.
					temp.transform.position=new Vector3(myCreateObstacleList[i].transform.position.x,
					                                    temp.transform.position.y,
					                                    myCreateObstacleList[i].transform.position.z);
				}
			}	
		}
	}

	/// <summary>
	/// Id of the next control trigger expected, starting at 1. After N triggers passed in order it
	/// equals N+1, and stopRace compares that value against currentRaceObstacleNumber.
	/// </summary>
	int idControlNumber=1;
	// Use this for initialization
	void Awake () {

		// Cached here because GameObject.Find returns only active objects. Later steps hide this
		// label, and stopRace needs this reference to show it again.
		LabelPLEASE_WAIT=GameObject.Find("LabelPLEASE_WAIT");
	}

	/// <summary>
	/// Prepares the scene before the first frame. It activates the chosen horse, builds the course,
	/// sets the table name and level label, and hides the in-race window. It then either enables
	/// the start button at once for a custom course or starts getBestPlayerData.
	/// </summary>
	void Start () {

		if(BBStaticVariableTorneo.isATorneoRace){
			LabelISTournamentRACE.SetActive(true);		
		}
		
		ButtonSTART_RACE=GameObject.Find("ButtonSTART_RACE");
		ButtonSTART_RACE.SetActive(false);

		ButtonPLAY_BEST_PLAYER=GameObject.Find("ButtonPLAY_BEST_PLAYER");
		ButtonPLAY_BEST_PLAYER.SetActive(false);

		if(is2DRACE){
			mobileButtonsSX.SetActive(false);
			mobileButtonsHorizontal.SetActive(false);
		}

		LabelGamePaused=GameObject.Find("LabelGamePaused");
		LabelGamePaused.SetActive(false);

		// Any value other than "ARAB", including an empty string, activates playerHanoverian.
		string horseRazzaSelected=PlayerPrefs.GetString("HORSE_RAZZA_SELECTED");
		switch(horseRazzaSelected){
			
		case "ARAB":
			playerArabian.SetActive(true);
			break;
		case "HANO":						
			playerHanoverian.SetActive(true);
			break;
		default:
			playerHanoverian.SetActive(true);
			break;
		}

		if(BBStaticVariable.isMyCreateCourse){
			createMyCreateLevel();
		}else{

			// Course 0 only activates its percorso object. Every other course also instantiates
			// its obstacleLevelList entry, and activates the percorso entry only when that entry
			// is set.
			if(BBStaticVariable.currentLevelCourse==0){
				percorsoLevelList[BBStaticVariable.currentLevelCourse].SetActive(true);	
			}else{
				
				if(percorsoLevelList[BBStaticVariable.currentLevelCourse]){
					percorsoLevelList[BBStaticVariable.currentLevelCourse].SetActive(true);
				}
				
				GameObject TEMP=(GameObject)Instantiate(obstacleLevelList[BBStaticVariable.currentLevelCourse]);
				TEMP.SetActive(true);	
			}
		}
		
		// With the test flag set, every level shares one test table. Otherwise the name combines
		// level code, course number and a "_2d" suffix for 2D races; for example, code 3 and
		// course 2 in 2D give "level_3_2_2d".
		if(PlayerPrefs.GetInt("useTESTDb")==1){
			
			if(is2DRACE){
				currentTableForScore="level_1_test_2d";	
			}else{
				currentTableForScore="level_1_test";
			}
			
		}else{

			if(is2DRACE){
				currentTableForScore="level_"+(BBStaticVariable.currentLevelNAME_Code)+"_"+BBStaticVariable.currentLevelCourse+"_2d";	

			}else{
				currentTableForScore="level_"+BBStaticVariable.currentLevelNAME_Code+"_"+BBStaticVariable.currentLevelCourse;
			}
			
		}

		Debug.Log("[BBGameController][Start] gcurrentTableForScore: "+currentTableForScore+"  BBStaticVariable.isMyCreateCourse : "+BBStaticVariable.isMyCreateCourse);

		// Custom courses have no server table, so no best score is requested for them.
		if(BBStaticVariable.isMyCreateCourse){

		}else{
			GetComponent<BBPostScore>().getBestScoreMessage(currentTableForScore);
		}
		
		if(BBStaticVariable.currentLevelCourseIS_2D==true){
			LabelLEVEL_INFO.text="Obstacle Courses\n"+BBStaticVariable.getLevelNameByCode(BBStaticVariable.currentLevelNAME_Code)+"\nJumping Course\n"+BBStaticVariable.currentLevelCourse.ToString();	
		}else{
			LabelLEVEL_INFO.text="Obstacle Courses\n"+BBStaticVariable.getLevelNameByCode(BBStaticVariable.currentLevelNAME_Code)+"\nJumping Course\n"+BBStaticVariable.currentLevelCourse;
		}

		DuringGameWindow.SetActive(false);
		LabelMESSAGE_HIDE.text=string.Empty;


		// Found here while still active; gotUIButtonClick and stopRace hide it later.
		BeforeStartWindow=GameObject.Find("BeforeStartWindow");

		if(BBStaticVariable.isMyCreateCourse){

			ButtonSTART_RACE.SetActive(true);
			GameObject.Find("LabelPLEASE_WAIT").SetActive(false);
			LabelLEVEL_INFO.text="Obstacle Courses\nYour Custom Race";
			
		}else{
			StartCoroutine(getBestPlayerData());
		}

		
	}

	/// <summary>
	/// Waits a fixed five seconds, then reads the best player's id and nick from BBPostScore. If
	/// bestIniqueId is filled, it asks BBRecordingSystem to download that recording; if it is still
	/// empty after the delay, it shows the start button directly.
	/// </summary>
	IEnumerator getBestPlayerData(){

		yield return new WaitForSeconds(5);

		Debug.Log("*****************************getBestPlayerData*************1***********");
		
		string bestUId = GetComponent<BBPostScore>().bestIniqueId;
		string _bestNick = GetComponent<BBPostScore>().bestNick;
		
		if(!string.IsNullOrEmpty(bestUId)){
			Debug.Log("*****************************getBestPlayerData************************");
			recordingSystem.GetComponent<BBRecordingSystem>().downloadRecordedData (currentTableForScore,bestUId,_bestNick);

		}else{
			showStartRaceButton();
		}

	}

	/// <summary>
	/// Escape loads MainMenu at any moment, even mid-race, without going through stopRace.
	/// </summary>
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)){
			
			BBStaticVariable.BBLoadlevel("MainMenu");
			
		}

	}
	
	/// <summary>
	/// Arrives by message, and counts only during a live race that is not a replay.
	/// </summary>
	void gotPenalty(){
		if(raceOnGoing && !isReplayingRace){
			
			penaltyCounter=penaltyCounter+1;
			LabelPenaltyCounter.text=penaltyCounter.ToString();

		}
	}

	/// <summary>
	/// Plays the gate animation once at speed 0.01, which is one hundredth of its normal rate. 2D
	/// races have no gate, so it returns at once.
	/// </summary>
	void OpenGate(){

		if(is2DRACE){
			return;
		}

		openGateAni["OpenGate"].wrapMode = WrapMode.Once;
		openGateAni["OpenGate"].speed = 0.01f;
		openGateAni.Play("OpenGate");  

	}

	void OpenGateRitorno(){

		if(is2DRACE){
			return;
		}

		openGateRitornoAni["OpenGateRitorno"].wrapMode = WrapMode.Once;
		openGateRitornoAni["OpenGateRitorno"].speed = 0.01f;
		openGateRitornoAni.Play("OpenGateRitorno");  

	}
	
	/// <summary>
	/// Begins a live run. It starts the recorder unless this is a Torneo race or wantRecord is
	/// false, then counts the objects tagged raceControlTrigger whose raceRegularControl has
	/// useRaceController set. Triggers without that flag are not required for a valid run.
	/// gotUIButtonClick never calls this method.
	/// </summary>
	void startRace(){
		if(isReplayingRace){
			return;
		}


		if(BBStaticVariableTorneo.isATorneoRace){

		}else{
			if(this.wantRecord){
				recordingSystem.SetActive(true);
				recordingSystem.SendMessage("startRecord",SendMessageOptions.DontRequireReceiver);
			}
		}


		OpenGateRitorno();

			GameObject[]	raceTrigger_list =GameObject.FindGameObjectsWithTag("raceControlTrigger");
			
			int tempForControlRaceTrigger=0;
			foreach(GameObject raceTrigger in raceTrigger_list){
				
				if(raceTrigger.GetComponent<raceRegularControl>().useRaceController){
					tempForControlRaceTrigger++;
				}
			}
			
			currentRaceObstacleNumber=tempForControlRaceTrigger;
		
		Debug.Log ("*** currentRaceObstacleNumber *** : "+currentRaceObstacleNumber);
		
		raceOnGoing=true;
		// The first tick comes after one second and the next every second after that; stopRace
		// cancels it. Invoke timers follow Time.timeScale, so the counter stops while
		// gotPausedButton has paused the game.
		InvokeRepeating("secondsCounterControl",1,1);

		ButtonPLAY_BEST_PLAYER.SetActive(false);

	}

	
	/// <summary>
	/// Hands the table name to BBRecordingSystem.uploadRecordedData and finishes on the next step.
	/// </summary>
	IEnumerator saveWebDataRecorded(){
				
		recordingSystem.GetComponent<BBRecordingSystem>().uploadRecordedData(currentTableForScore);	// registro la gara fatta		
		
		yield return true;

	}
	
	/// <summary>
	/// Posts the score through BBPostScore unless the saved nickname is empty or contains
	/// "Anonymous", then reads postScoreResult. The recording is uploaded only when the post
	/// succeeded and the run is a new best. In every other case the start button comes back and the
	/// wait label hides; when both hold, this method leaves the start button hidden.
	/// </summary>
	IEnumerator saveWebDataScore(int _score){

		BBPostScore ps =GetComponent<BBPostScore>();
		bool res=false;

		if(string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerNickName")) ){

			// non salvo il punteggio

		}else if(PlayerPrefs.GetString("PlayerNickName").Contains("Anonymous")){

			// non salvo il punteggio	

		}else{
			yield return StartCoroutine(ps.postScoreMessage(_score,currentTableForScore));	
		}
	

		// When posting was skipped, this reads whatever value postScoreResult already holds.
		res=ps.postScoreResult;		

		Debug.Log("********* saveWebData ******** : "+res+ "  isMaxScore : "+isMaxScore);

		if(res && isMaxScore){
			yield return StartCoroutine(saveWebDataRecorded());
		}

		if(!res || !isMaxScore){
			ButtonSTART_RACE.SetActive(true);
			// Find returns null once the label is inactive, hence the check.
			GameObject lpw=GameObject.Find("LabelPLEASE_WAIT");
			if(lpw)
				lpw.SetActive(false);
		}
		
	}

	void showMainMenuButtonForTorneo(){
		goToMenuButton.SetActive(true);
	}

	/// <summary>
	/// Ends a run, valid or not. A run is valid when every counted trigger was passed in order. Its
	/// score is seconds plus four per penalty, and lower is better: 45 seconds with 3 penalties
	/// gives 57. A valid run then updates isMaxScore, posts the score, records Torneo data,
	/// leaderboard and achievement, and sets the level-done flag. On every path except the
	/// gotEndRaceDone return, the timer stops and the horse is frozen idle.
	/// </summary>
	void stopRace(){

		gameObject.SendMessage("showWorldBestlabel",SendMessageOptions.DontRequireReceiver);

		if(BBStaticVariableTorneo.isATorneoRace){
			recordingSystem.SendMessage("stopRecord",true,SendMessageOptions.DontRequireReceiver);//forzo l'upload su DB
		}else{
			recordingSystem.SendMessage("stopRecord",false,SendMessageOptions.DontRequireReceiver);
		}

		// A replay shows the OK button and hides the start window, instead of opening the
		// after-game window.
		if(isReplayingRace){
			AfterGameWindow.SetActive(false);
			ButtonOK_GOTOMAIN_MENU.SetActive(true);
			DuringGameWindow.SetActive(true);
			ButtonPLAY_BEST_PLAYER.SetActive(false);
			LabelMESSAGE_HIDE.text=string.Empty;	
			BeforeStartWindow.SetActive(false);
		}else{
			AfterGameWindow.SetActive(true);
		}
		
		raceOnGoing=false;
		
		// Example: 12 counted triggers passed in order leave idControlNumber at 13, and 13 minus 1
		// matches 12.
		if(idControlNumber-1 == currentRaceObstacleNumber){
			
			if(gotEndRaceDone){return;}
			
			int score=currentSeconds + (penaltyCounter*4);
			
			if(!isReplayingRace){

				if(BBStaticVariableTorneo.isATorneoRace){

					Invoke("showMainMenuButtonForTorneo",5);
					StartCoroutine(setTorneoDATA(score));

				}
				
				LabelMESSAGE_HIDE.color=Color.green;
				showLabelMessage(false,"Good RACE\nScore : Seconds + (penalty x 4)\n"+score.ToString());	

				goToMenuButton.SetActive(false);

				int tempBestVal=0;

				// With no best score stored, isMaxScore is set here and tempBestVal stays 0, so
				// the comparison below takes the else branch and also shows the menu button. A
				// best score that does not parse also leaves tempBestVal at 0.
				if(string.IsNullOrEmpty(GetComponent<BBPostScore>().bestScore)){
					isMaxScore=true;
				}else{
					int.TryParse(GetComponent<BBPostScore>().bestScore, out tempBestVal);	
				}				

				// Beating the stored best counts as a new best only for a player with a non-empty
				// nickname that does not contain "Anonymous".
				if(score < tempBestVal){
									
					
					if(string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerNickName"))){
						
						showGoToMainMenuButton();
						
					}else if(PlayerPrefs.GetString("PlayerNickName").Contains("Anonymous")){
						
						showGoToMainMenuButton();
					
					}else{
						isMaxScore=true;
					}
					
					
				}else{
					
					Debug.Log("********************CONTROLLO*********showGoToMainMenuButton************");	
					showGoToMainMenuButton();
				}

				if(string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerNickName"))){
					
				}else if(PlayerPrefs.GetString("PlayerNickName").Contains("Anonymous")){
					
				}else{
					
					Debug.Log("********************CONTROLLO******  2  ***showGoToMainMenuButton************");	
					
					// Scores of 10 or below are never posted. The wait label shown here is hidden
					// again by saveWebDataScore.
					if(score >10){
						StartCoroutine(saveWebDataScore(score));	
						LabelPLEASE_WAIT.SetActive(true);
					}
				}
				
			}
			

			if(!isReplayingRace){

				if(is2DRACE){
					BBStaticVariable.setLeaderboardForLevel(BBStaticVariable.currentLevelNAME_Code,BBStaticVariable.currentLevelCourse, true,score);
					BBStaticVariable.setAchievementForLevel(BBStaticVariable.currentLevelNAME_Code,BBStaticVariable.currentLevelCourse, true);	
				}else{
					BBStaticVariable.setLeaderboardForLevel(BBStaticVariable.currentLevelNAME_Code,BBStaticVariable.currentLevelCourse, false,score);
					BBStaticVariable.setAchievementForLevel(BBStaticVariable.currentLevelNAME_Code,BBStaticVariable.currentLevelCourse, false);	
				}
				
				
			}
			
			// Marks the course as finished in PlayerPrefs; a 2D race uses a key with "_2d", such
			// as "level_done_3_2_2d".
			if(is2DRACE && !isReplayingRace){
				PlayerPrefs.SetInt("level_done_"+(BBStaticVariable.currentLevelNAME_Code)+"_"+BBStaticVariable.currentLevelCourse.ToString()+"_2d", 1);
			}else if(!isReplayingRace){
				PlayerPrefs.SetInt("level_done_"+(BBStaticVariable.currentLevelNAME_Code)+"_"+BBStaticVariable.currentLevelCourse.ToString(), 1);
			}
			
			Debug.Log("************** END *** GOOD RACE ************* - "+(BBStaticVariable.currentLevelNAME_Code).ToString()+" - "+BBStaticVariable.currentLevelCourse.ToString());
			gotEndRaceDone=true;
			
		}else{
			Debug.Log("************** END *** INVALID RACE ************* "+idControlNumber+"  :  "+currentRaceObstacleNumber);
			showLabelMessage(false,"INVALID RACE\nSome Obstacle Missed");
		}
		
	
		CancelInvoke("secondsCounterControl");		
		
		// Runs for valid and invalid runs alike: the horse stops and the mobile controls are
		// hidden.
		GameObject.FindGameObjectWithTag("Player").GetComponent<BBNewHorseController>().canMove=false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<BBNewHorseController>().setHorseState((int)BBRecordingSystem.HorseState.idle,false);


		GameObject _mobileCommand=GameObject.Find("MobileCommand");
		
		if(_mobileCommand)
			_mobileCommand.SetActive(false);

	}
		

	/// <summary>
	/// Called once a second by the repeating invoke set up in startRace.
	/// </summary>
	void secondsCounterControl(){
		
		
		currentSeconds=currentSeconds+1;
		LabelSecondsCounter.text=currentSeconds.ToString();
	}

	/// <summary>
	/// Triggers must report ids 1, 2, 3 and so on, in order. A skipped or repeated id leaves
	/// idControlNumber unchanged and shows a message that hides after six seconds, so stopRace
	/// later finds the count short. Example: while 4 is expected, receiving 5 keeps 4 as the
	/// expected id.
	/// </summary>
	void gotRaceControl(int iDNumber){
		if(isReplayingRace){
			return;
		}
		
		if(iDNumber==idControlNumber){			
			idControlNumber=idControlNumber+1;
		}else{
			Debug.Log("************** INVALID RACE *************");
			showLabelMessage(true,"INVALID RACE");	
		}
		
	}


	/// <summary>
	/// Dispatches on substrings of the clicked object's name. Each test is separate, so a name
	/// containing several of these substrings runs several branches.
	/// </summary>
	void gotUIButtonClick(GameObject _go){

		if(_go.name.Contains("START_RACE")){

			BeforeStartWindow.SetActive(false);		
			DuringGameWindow.SetActive(true);
			ButtonPLAY_BEST_PLAYER.SetActive(false);

			// A 2D race starts by sending a message to the Player object; a 3D race opens the gate
			// instead.
			if(is2DRACE){
				GameObject.FindGameObjectWithTag("Player").SendMessage("RaceStartedFor2D",true,SendMessageOptions.DontRequireReceiver);
			}else{
				OpenGate();
			}
			

		}
		
		if(_go.name.Contains("OK_GOTOMAIN_MENU")){
			
			BBStaticVariable.BBLoadlevel("MainMenu");
			
		}
		
		// Replays the player's own recording. isReplayingRace is never reset here, so no later run
		// in this scene is scored.
		if(_go.name.Contains("REPLAY_RACE")){
			
			isReplayingRace=true;
			recordingSystem.SendMessage("PlayRecordData",SendMessageOptions.DontRequireReceiver);
			AfterGameWindow.SetActive(false);	
			DuringGameWindow.SetActive(false);
			
		}

		if(_go.name.Contains("PLAY_BEST_PLAYER")){
			
			isReplayingRace=true;
			recordingSystem.SendMessage("PlayWorldBestRecordData",SendMessageOptions.DontRequireReceiver);
			AfterGameWindow.SetActive(false);	
			DuringGameWindow.SetActive(false);
			GameObject.Find("ButtonPLAY_BEST_PLAYER").SetActive(false);
			BeforeStartWindow.SetActive(false);

			if(MobileCommand)
				MobileCommand.SetActive(false);
		}
	
	}

	
	void hideLabelmessage(){
		LabelMESSAGE_HIDE.text=string.Empty;
	}
	
	/// <summary>
	/// Cancels any pending hide so an older timer cannot blank this message early. With wantHide
	/// true the text clears after six seconds; with false it stays and the OK button appears.
	/// </summary>
	void showLabelMessage(bool wantHide,string message){
		
		CancelInvoke("hideLabelmessage");
		
		LabelMESSAGE_HIDE.text=message;
		
		if(wantHide){
			Invoke("hideLabelmessage",6);
		}else{
			
			ButtonOK_GOTOMAIN_MENU.SetActive(true);
			
		}
	}

	/// <summary>
	/// Pauses by setting Time.timeScale to 0 and resumes with 1. While paused, the seconds counter
	/// and other Invoke timers do not advance.
	/// </summary>
	void gotPausedButton(GameObject _go){

		if(isGamePaused){
			isGamePaused=false;
			Time.timeScale = 1;
			LabelGamePaused.SetActive(false);
		}else{
			
			isGamePaused=true;
			LabelGamePaused.SetActive(true);
			Time.timeScale = 0;
		}
		
	}

	void gotMainMenuButton(GameObject _go){
		BBStaticVariable.BBLoadlevel("MainMenu");
	}

	/// <summary>
	/// In a Torneo race only the start button appears. Otherwise both buttons appear, and only when
	/// no race is running.
	/// </summary>
	void showPlayBestPlayerButton(){

		if(BBStaticVariableTorneo.isATorneoRace){
			ButtonSTART_RACE.SetActive(true);
			GameObject.Find("LabelPLEASE_WAIT").SetActive(false);
		}else{
			if(!raceOnGoing){
				ButtonPLAY_BEST_PLAYER.SetActive(true);
				ButtonSTART_RACE.SetActive(true);
				GameObject.Find("LabelPLEASE_WAIT").SetActive(false);
			}	
		}
		
	}

	void showGoToMainMenuButton(){
		goToMenuButton.SetActive(true);
	}

	void showStartRaceButton(){

		ButtonSTART_RACE.SetActive(true);
		GameObject LPW=GameObject.Find("LabelPLEASE_WAIT");
		if(LPW){
			LPW.SetActive(false);
		}

	}

	void setTorneoDataSwitch(){

	}
	
	/// <summary>
	/// Reports a Torneo result, then totals the player's results for this group. After the result
	/// post succeeds, it queries the races-done address twice, with is_for_pos 1 and 2, and adds up
	/// the race counts and scores from both. It then calls updateTorneoDATA_bookingTable, marking
	/// the group completed only when the count reaches the required number. A failed request ends
	/// the method with only a log line.
	/// </summary>
	IEnumerator setTorneoDATA(int _score){
		
		
		Debug.Log("***** BBGameController setTorneoDATA >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 1 <<<<<<<<<<<<<<: ");
		
		int numOfRacesDone=0;
		string _tableA=string.Empty;
		
		// Groups A, Q and F select the result table; for group B, _tableA stays empty and only
		// mytableb names a table.
		if(BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="A"){
			_tableA="torneo_a_races";	
		}else if(BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="Q"){
			_tableA="torneo_quater_races";	
		}else if(BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="F"){
			_tableA="torneo_final_races";	
		}
		
		string _tableB="torneo_b_races";
		
		string URL_ = "http://www.scoreserver.example/showjumping2d/update_result_elimination_race.php";
		
		WWWForm form = new WWWForm();		
		form.AddField("mytablea", _tableA);
		form.AddField("mytableb", _tableB);
		form.AddField("playerposition", PlayerPrefs.GetString("MyEliminationRacesCode_"+BBStaticVariableTorneo.currentPlayingEliminationRaceCode+"_POS"));
		form.AddField("racecode", BBStaticVariableTorneo.currentPlayingEliminationRaceCode);		
		form.AddField("score", _score);
		form.AddField("group", BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP);
		
		Debug.Log("***** BBGameController setTorneoDATA >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 2 <<<<<<<<<<<<<<BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP : "+BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP);
		
		WWW  www = new WWW(URL_,form);			
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log("***** BBGameController setTorneoDATA  ****** ERROR ****** : "+www.error);
			
		}else{
			
			Debug.Log("***** BBGameController setTorneoDATA  ****** SUCCESS *** 1 *** ****** : "+www.text);
			
			string currentTable=null;
			int _tempScore=0;
			int i_incomingScore=0;
			string URL_getRaces_Done=GetComponent<BBTorneoControllerOnGameController>().URL_chech_number_of_record_in_table_filtered_uniqid;
			
			// Group "B" reads the B table; any other group leaves currentTable null.
			if(BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="A"  || 
			   BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="Q"  ||
			   BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="F"){
				currentTable=_tableA;	
			}else if(BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="B"){
				currentTable=_tableB;	
			}
			
			Debug.Log("***** BBGameController setTorneoDATA >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 3 <<<<<<<<<<<<<<: "+currentTable+" - "+PlayerPrefs.GetString("MyEliminationRacesCode_"+BBStaticVariableTorneo.currentPlayingEliminationRaceCode+"_POS"));
			
			WWWForm form_getRaces_Done = new WWWForm();
			
			form_getRaces_Done.AddField("mytable", currentTable);
			form_getRaces_Done.AddField("unique_id", PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER"));
			form_getRaces_Done.AddField("playerposition", PlayerPrefs.GetString("MyEliminationRacesCode_"+BBStaticVariableTorneo.currentPlayingEliminationRaceCode+"_POS"));
			
			form_getRaces_Done.AddField("is_for_pos", 1);
			
			Debug.Log("***** BBGameController setTorneoDATA >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 4 <<<<<<<<<<<<<<:");

			int numOfRacesDoneTotal=0;
			
			WWW  www_getRaces_Done = new WWW(URL_getRaces_Done,form_getRaces_Done);			
			yield return www_getRaces_Done;
			
			if(!string.IsNullOrEmpty(www_getRaces_Done.error)){
				Debug.Log("***** <<<<<<<<<<<check races done>>>>>>> ****** ERROR ****** : "+www_getRaces_Done.error);
				yield break;
				
			}else{
				Debug.Log("***** <<<<<<<<<<<check races done>>>  1 >>>> ****** SUCCESS ****** : "+ www_getRaces_Done.text );
				
				string receivedData=www_getRaces_Done.text;
				receivedData=receivedData.Trim();
				// The race count is only the first character of the reply, so only 0 to 9 can be
				// read. A reply of one character or less adds nothing.
				if(receivedData.Length>1){				
					
					string tempOfNumOfRacesDone=receivedData.Substring(0, 1);	
					int.TryParse(tempOfNumOfRacesDone,out numOfRacesDone);
					numOfRacesDoneTotal=numOfRacesDoneTotal+numOfRacesDone;
				}
				
				// Example: the reply "2\nabc:30\nxyz:25" gives a count of 2 and adds 30 + 25 = 55;
				// the first line "2" has no ':' and is skipped.
				char[] splitcharrecords={'\n'};			
				string[] strArrRecord = null;
				strArrRecord=receivedData.Split(splitcharrecords);
				
				if(strArrRecord.Length>0){
					
					for(int i=0;i< strArrRecord.Length;i++){						
						
						string recorddata=strArrRecord[i];
						
						string[] strRecord = null;
						char[] splitchar = {':'};
						strRecord=recorddata.Split(splitchar);
						if(strRecord.Length>1){							
							int.TryParse(strRecord[1],out i_incomingScore);
							// faccio la somma dei punti fatti in tutte le gare
							_tempScore=_tempScore+i_incomingScore;
						}		
						
					}		
					
				}
				
				Debug.Log("_tempScore + numOfRacesDoneTotal ----BLOCCO 1------->>  : "+_tempScore+" - "+numOfRacesDoneTotal);
				
				for(int x=0;x<strArrRecord.Length;x++){				
					Debug.Log("races done ----------->> x  : "+x+" : "+strArrRecord[x]);
					
				}
				
			}
			
			
			
			
			WWWForm form_getRaces_Done2 = new WWWForm();			
			form_getRaces_Done2.AddField("mytable", currentTable);
			form_getRaces_Done2.AddField("unique_id", PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER"));
			form_getRaces_Done2.AddField("playerposition", PlayerPrefs.GetString("MyEliminationRacesCode_"+BBStaticVariableTorneo.currentPlayingEliminationRaceCode+"_POS"));
			
			form_getRaces_Done2.AddField("is_for_pos", 2);
			
			
			WWW  www_getRaces_Done2 = new WWW(URL_getRaces_Done,form_getRaces_Done2);			
			yield return www_getRaces_Done2;
			
			if(!string.IsNullOrEmpty(www_getRaces_Done2.error)){
				Debug.Log("***** <<<<<<<<<<<check races done>>>>>>> ****** ERROR ****** : "+www_getRaces_Done2.error);
				yield break;
				
			}else{
				Debug.Log("***** <<<<<<<<<<<check races done>>>>>>> ****** SUCCESS ****** : "+ www_getRaces_Done2.text );
				
				string receivedData=www_getRaces_Done2.text;
				receivedData=receivedData.Trim();
				if(receivedData.Length>1){				
					
					string tempOfNumOfRacesDone=receivedData.Substring(0, 1);	
					int.TryParse(tempOfNumOfRacesDone,out numOfRacesDone);
					numOfRacesDoneTotal=numOfRacesDoneTotal+numOfRacesDone;
				}
				
				char[] splitcharrecords={'\n'};			
				string[] strArrRecord = null;
				strArrRecord=receivedData.Split(splitcharrecords);
				
				if(strArrRecord.Length>0){
					
					for(int i=0;i< strArrRecord.Length;i++){						
						
						string recorddata=strArrRecord[i];
						
						string[] strRecord = null;
						char[] splitchar = {':'};
						strRecord=recorddata.Split(splitchar);
						// In this reply the score is the third ':' field, so "a:b:40" adds 40.
						if(strRecord.Length>2){							
							// nella posizione [2] c'è il punteggio
							int.TryParse(strRecord[2],out i_incomingScore);
							// faccio la somma dei punti fatti in tutte le gare
							_tempScore=_tempScore+i_incomingScore;
						}		
						
					}		
					
				}
				
				Debug.Log("_tempScore + numOfRacesDoneTotal -----BLOCCO 2 ------>>  : "+_tempScore+" - "+numOfRacesDoneTotal);
				
				for(int x=0;x<strArrRecord.Length;x++){				
					Debug.Log("races done ----------->> x  : "+x+" : "+strArrRecord[x]);
					
				}
				
			}
			
			
			// Group F is complete after one race; every other group needs three.
			int racesForDone=3;
			
			if(BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP=="F"){
				racesForDone=1;
			}else{
				racesForDone=3;
			}
			
			if(numOfRacesDoneTotal == racesForDone){
				StartCoroutine(updateTorneoDATA_bookingTable(PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER"),_tempScore,true,BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP));	
			}else{
				StartCoroutine(updateTorneoDATA_bookingTable(PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER"),_tempScore,false,BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP));
			}
			
			
			
			Debug.Log("***************************************** BBGameController"+
			          "  setTorneoDATA ****** SUCCESS ****** "+
			          "www.text : "+www.text+
			          "   numOfRacesDoneTotal : "+numOfRacesDoneTotal+		          
			          "  score : "+_score+
			          " totalScore : "+_tempScore+
			          "  racesForDone : "+racesForDone+
			          "  BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP : "+BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP
			          );
			
		}
		
	}
	
	/// <summary>
	/// Posts the total score and a completion flag of 1 or 0, naming the group's players table (A,
	/// Q or F, empty for B) and the B players table. On success with completed set, it sends
	/// checkIsFinalRacesIsDone for group F and checkIsQuarterRacesIsDone for any other group to
	/// this GameObject; no receiver is required.
	/// </summary>
	IEnumerator updateTorneoDATA_bookingTable(string uniqID,int _score, bool isCompleted,string group){
		
		string _tableA=string.Empty;
		
		if(group=="A"){
			_tableA="torneo_a_players";	
		}else if(group=="Q"){
			_tableA="torneo_quarter_players";	
		}else if(group=="F"){
			_tableA="torneo_final_players";	
		}
		
		Debug.Log("***************************************** BBGameController"+
		          "  updateTorneoDATA_bookingTable group : "+group+" _tableA : "+_tableA);
		
		string _tableB="torneo_b_players";
		
		string URL_ = "http://www.scoreserver.example/showjumping2d/updateTorneoDATA_bookingTable.php";
		
		int _completed=0;
		
		if(isCompleted){
			_completed=1; 
		}else{
			_completed=0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("mytablea", _tableA);
		form.AddField("mytableb", _tableB);
		form.AddField("score", _score);
		form.AddField("unique_id", uniqID);
		form.AddField("completed", _completed);
		form.AddField("group", group);
		
		WWW  www = new WWW(URL_,form);			
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log("***** BBGameController updateTorneoDATA_bookingTable  ****** ERROR ****** : "+www.error);
			
		}else{
			Debug.Log("***** BBGameController updateTorneoDATA_bookingTable  ****** SUCCESS ****** : "+www.text);
			
			if(isCompleted){
				if(group=="F"){
					gameObject.SendMessage("checkIsFinalRacesIsDone",SendMessageOptions.DontRequireReceiver);
				}else{
					gameObject.SendMessage("checkIsQuarterRacesIsDone",SendMessageOptions.DontRequireReceiver);
				}
				
			}
			
		}
		
	}

}
