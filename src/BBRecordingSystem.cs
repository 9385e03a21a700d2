/*
 * Records the selected horse's position, rotation, gait state and jump flag once per physics step
 * into fixed-size arrays. It can replay either that local run or a downloaded best run by writing
 * the frames back onto the same transform, and it moves the recorded arrays to and from a web
 * server. FixedUpdate reads the public flags recorData, useData and playWorldBest every step; the
 * start, stop and play methods only flip those flags and reconfigure the horse controller. Each
 * transfer splits a run into four parallel files with suffixes _POS, _QUA, _ANI and _JUM under one
 * tag. A once-a-second poll waits until all four GOT flags are set, then messages the object
 * tagged GameController.
 */
using UnityEngine;
using System.Collections;

public class BBRecordingSystem : MonoBehaviour
{
	/// <summary>
	/// Gait state stored per frame. Playback casts it to int for setHorseState, so the member order
	/// is the numeric code sent; for example, idle is 3.
	/// </summary>
	public enum HorseState{
		gallop , trotto , walk, idle ,walkBack
	}
	private BBNewHorseController _BBNewHorseController;
	public  Transform playerToRecordHanoverian;
	public  Transform playerToRecordArabian;
	/// <summary>
	/// This is the transform that is recorded and also driven during playback. Start overwrites it
	/// with one of the two fields above.
	/// </summary>
	public  Transform playerToRecord;
	
	/// <summary>
	/// Capacity of every recording and replay array. Start reads it to allocate them, so it must be
	/// set before then. Recording stops without error once this many frames are stored.
	/// </summary>
	public int arrayDimension = 10000;
	
	/// <summary>
	/// Local run buffers: four parallel arrays indexed by the same frame number. Slots never
	/// written keep their default values, which is Vector3.zero for positions.
	/// </summary>
	private Vector3[] _tempPlayerPOS;
	private Quaternion[] _tempPlayerQUA;
	private HorseState[] _tempHorseState;
	private bool[] _tempIsJumping;
	/// <summary>
	/// Index of the next slot to write. It is only ever incremented, never reset in this class, so
	/// a later recording continues after the earlier frames.
	/// </summary>
	private int frameCounterRecord =0;
	
	public bool recorData= false;
	public bool useData= false;
	public bool playWorldBest= false;
	
	
	/// <summary>
	/// Single read cursor shared by both playback modes; each mode advances it.
	/// </summary>
	private int frameCounterUse =0;
	
	/// <summary>
	/// Best-run buffers. Start allocates them at arrayDimension, and each successful download
	/// replaces the array with the loaded one.
	/// </summary>
	private Vector3[] playerPOSWorldBest;
	private Quaternion[] playerQUAWorldBest;
	private HorseState[] playerHorseStateAWorldBest;
	private bool[] playerJumpStateAWorldBest;
		
	/// <summary>
	/// Each download coroutine sets its flag on success. checkForDownloadBestPlayerData requires
	/// all four.
	/// </summary>
	private bool GOTplayerPOSWorldBest = false;
	private bool GOTplayerQUAWorldBest= false;
	private bool GOTplayerHorseStateAWorldBest= false;
	private bool GOTplayerJumpStateAWorldBest= false;
	
	/// <summary>
	/// Each upload coroutine sets its flag on success. checkForUploadBestPlayerData requires all
	/// four.
	/// </summary>
	private bool GOTplayerPOSWorldBestUPLOAD = false;
	private bool GOTplayerQUAWorldBestUPLOAD= false;
	private bool GOTplayerHorseStateAWorldBestUPLOAD= false;
	private bool GOTplayerJumpStateAWorldBestUPLOAD= false;
	
	/// <summary>
	/// Set as soon as the downloads are launched, not when they finish, so later calls never start
	/// them again.
	/// </summary>
	private bool downloadedData = false;
	private bool uploadedData = false;
	// Use this for initialization
	void Start () {
		
		// The saved breed string picks which horse is recorded. "ARAB" selects the Arabian; "HANO"
		// or any other value, such as when no key was saved, selects the Hanoverian.
		string razzaSlected = PlayerPrefs.GetString("HORSE_RAZZA_SELECTED");
		
		switch(razzaSlected){
		
		case "ARAB":
			playerToRecord =playerToRecordArabian;
			break;
		case "HANO":
			playerToRecord =playerToRecordHanoverian;
			break;
		default:
			playerToRecord =playerToRecordHanoverian;
			break;
		}
		
		// Recording reads this controller's horseState and isJumping; playback drives it through
		// setHorseState. It is taken from the selected transform's GameObject.
		_BBNewHorseController = playerToRecord.gameObject.GetComponent<BBNewHorseController>();
		
		
		_tempPlayerPOS = new Vector3[arrayDimension];
		_tempPlayerQUA = new Quaternion[arrayDimension];
		_tempHorseState = new HorseState[arrayDimension];
		_tempIsJumping = new bool[arrayDimension];
		
		playerPOSWorldBest = new Vector3[arrayDimension];
		playerQUAWorldBest = new Quaternion[arrayDimension];
		playerHorseStateAWorldBest = new HorseState[arrayDimension];
		playerJumpStateAWorldBest = new bool[arrayDimension];
	}
	
	
	/// <summary>
	/// Runs once per physics step, so one stored frame spans one fixed timestep. Replay speed
	/// therefore matches recording speed only when the fixed timestep is the same.
	/// </summary>
	private void FixedUpdate(){
		
		//GOT RECORDED DATA----->
		if(recorData && frameCounterRecord <arrayDimension){
			// All four values are written at the same index so that one frame replays as a unit.
			_tempPlayerPOS[frameCounterRecord]=playerToRecord.position;
			_tempPlayerQUA[frameCounterRecord]=playerToRecord.rotation;
			_tempHorseState[frameCounterRecord]=_BBNewHorseController.horseState;
			_tempIsJumping[frameCounterRecord]=_BBNewHorseController.isJumping;
			frameCounterRecord++;
		}
		//GOT RECORDED DATA</-----
		
		
		
		//PLAYBACK RECORDED DATA----->
		if(useData && frameCounterUse < arrayDimension && (_tempPlayerPOS[frameCounterUse] != Vector3.zero)){
			// Playback stops at the first slot whose position is exactly Vector3.zero, which is
			// where unwritten slots begin. For example, after 600 recorded frames slot 600 is
			// zero, so the horse holds its last recorded pose.
			playerToRecord.transform.position = _tempPlayerPOS[frameCounterUse];
			playerToRecord.transform.rotation = _tempPlayerQUA[frameCounterUse];
			_BBNewHorseController.setHorseState((int)_tempHorseState[frameCounterUse],_tempIsJumping[frameCounterUse]);
			frameCounterUse++;
		}
		//PLAYBACK RECORDED DATA</-----
		
		
		//PLAYBACK RECORDED DATA----->
		if(playWorldBest && frameCounterUse < arrayDimension && (playerPOSWorldBest[frameCounterUse]!= Vector3.zero)){
			// Reads the downloaded arrays with the same zero-position stop and the same
			// frameCounterUse cursor as the local replay.
			playerToRecord.transform.position = playerPOSWorldBest[frameCounterUse];
			playerToRecord.transform.rotation = playerQUAWorldBest[frameCounterUse];
			_BBNewHorseController.setHorseState((int)playerHorseStateAWorldBest[frameCounterUse],playerJumpStateAWorldBest[frameCounterUse]);
			frameCounterUse++;
		}
		//PLAYBACK RECORDED DATA</-----
		
	}
	
	/// <summary>
	/// Only raises the flag; FixedUpdate starts writing on its next step, at index
	/// frameCounterRecord.
	/// </summary>
	private void startRecord(){
		recorData = true;
	}
	/// <summary>
	/// Logs how many frames were recorded. Only the non-tournament branch turns recording off and
	/// resets the controller's replay configuration.
	/// </summary>
	private void stopRecord(bool isTorneo){
		
		UnityEngine.Debug.Log("[BBRecordingSystem][stopRecord] frameCounterRecord : " +frameCounterRecord);
		
		if(isTorneo){
			
			
		}else{
			recorData = false;
			_BBNewHorseController.stopPlayingRecorded();
			_BBNewHorseController.configureForReply(false);
		}
	}
	/// <summary>
	/// Replay starts from frameCounterUse as it stands, because this method does not rewind it.
	/// </summary>
	private void PlayRecordData(){
		useData=true;
		_BBNewHorseController.configureForReply(true);
	}
	/// <summary>
	/// Recording is turned off first because the replay writes to playerToRecord, and recording
	/// would otherwise capture the replayed frames into the local buffers.
	/// </summary>
	private void PlayWorldBestRecordData(){
		recorData=false;
		UnityEngine.Debug.Log("[BBRecordingSystem][PlayWorldBestRecordData]***********************");
		playWorldBest=true;
		_BBNewHorseController.configureForReply(true);
	}
	
	
	/// <summary>
	/// downloadRecordedData invokes this every second. Once all four downloads have succeeded, it
	/// cancels itself and asks the GameController to show the best-player button. A failed download
	/// cancels the poll instead, so this button is not shown.
	/// </summary>
	private void checkForDownloadBestPlayerData(){
	
		if(GOTplayerHorseStateAWorldBest && GOTplayerJumpStateAWorldBest && GOTplayerPOSWorldBest && GOTplayerQUAWorldBest){
			// SE HANNO TUTTI I DATI DEI REPLAY BEST PLAYER
           this.CancelInvoke("checkForDownloadBestPlayerData");
		   GameObject.FindGameObjectWithTag("GameController").SendMessage("showPlayBestPlayerButton",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// In a tournament race, no download happens and the button is shown at once. Otherwise the
	/// poll and four downloads start together. They share the tag bestUniqueID_tableName, for
	/// example "abc_race1", and each coroutine appends its own suffix to it.
	/// </summary>
	public void downloadRecordedData(string tableName ,string bestUniqueID,string _bestNick){

	
		
		UnityEngine.Debug.Log("*****************************downloadRecordedData************************ BBStaticVariableTorneo.isATorneoRace : " + BBStaticVariableTorneo.isATorneoRace);

	
		if(BBStaticVariableTorneo.isATorneoRace){
			GameObject.FindGameObjectWithTag("GameController").SendMessage("showPlayBestPlayerButton",SendMessageOptions.DontRequireReceiver);
		}else{
		
			if(!downloadedData){
	             this.InvokeRepeating("checkForDownloadBestPlayerData",1, 1);
	
				string tag = bestUniqueID +"_"+tableName;
				StartCoroutine(  DownloadArrayQuaternion(tag,_bestNick,tableName));
				StartCoroutine(  DownloadArrayVector(tag,_bestNick,tableName));
				StartCoroutine(  DownloadHorseStateVector(tag,_bestNick,tableName));
				StartCoroutine(  DownloadJumpingState(tag,_bestNick,tableName));
				downloadedData = true;
			}
		}
	}
	
	
	/// <summary>
	/// Upload counterpart of checkForDownloadBestPlayerData. When all four uploads succeed, it
	/// cancels itself and shows the main-menu button.
	/// </summary>
	private void checkForUploadBestPlayerData(){
		
		if(GOTplayerHorseStateAWorldBestUPLOAD && GOTplayerJumpStateAWorldBestUPLOAD && GOTplayerPOSWorldBestUPLOAD && GOTplayerQUAWorldBestUPLOAD){
			// SE HANNO TUTTI I DATI DEI REPLAY PER L"UPLOAD DEI REPLAY
		   this.CancelInvoke("checkForUploadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showGoToMainMenuButton",SendMessageOptions.DontRequireReceiver);
			
		}
	}
	/// <summary>
	/// Passes the whole local buffers, all arrayDimension entries including unwritten zero slots,
	/// under the tag MY_UNIQUE_IDENTIFIER_tableName. downloadRecordedData builds the same layout
	/// from bestUniqueID, so a download with this identifier finds these files. The uploadedData
	/// guard allows one upload per instance.
	/// </summary>
	public void uploadRecordedData(string tableName){
		
			if(!uploadedData){
				this.InvokeRepeating("checkForUploadBestPlayerData",1, 1);
				string tag = PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER")+"_"+tableName;
				StartCoroutine( UploadVectorArray(_tempPlayerPOS,tag));
				StartCoroutine( UploadQuaternionArray(_tempPlayerQUA,tag));
				StartCoroutine( UploadAniStateArray(_tempHorseState,tag));
				StartCoroutine( UploadJumpStateArray(_tempIsJumping,tag));
				uploadedData = true;
			}
	}
	
	
	
	/// <summary>
	/// Waits one second, then sends the jump flags as file &lt;tag&gt;_JUM.txt. On success it sets
	/// its UPLOAD flag. On error it stops the upload poll and shows the main-menu button directly.
	/// </summary>
	public IEnumerator UploadJumpStateArray(bool [] jumpState_,string _tag)
	{
		_tag = _tag+"_JUM";
		yield return new WaitForSeconds(1.0f);
		UnityEngine.Debug.Log("UploadJumpStateArray : "+System.DateTime.Now);
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

		//This code will upload our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Upload<bool>(jumpState_));
		if (web.isError)
		{
			UnityEngine.Debug.LogError(web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForUploadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showGoToMainMenuButton",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			
			
			GOTplayerJumpStateAWorldBestUPLOAD = true;
		}
		
		
		
		UnityEngine.Debug.Log("UploadJumpStateArray : "+System.DateTime.Now);
	} 	
	
	/// <summary>
	/// Same flow as UploadJumpStateArray, for the gait states under the _ANI suffix.
	/// </summary>
	public IEnumerator UploadAniStateArray(HorseState [] horseState_,string _tag)
	{
		_tag = _tag+"_ANI";
		yield return new WaitForSeconds(1.0f);
		UnityEngine.Debug.Log("UploadAniStateArray : "+System.DateTime.Now);
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

		//This code will upload our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Upload<HorseState>(horseState_));
		
		if (web.isError)
		{
			UnityEngine.Debug.LogError(web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForUploadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showGoToMainMenuButton",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			
			
			GOTplayerHorseStateAWorldBestUPLOAD = true;
		}

		
		
		UnityEngine.Debug.Log("UploadAniStateArray : "+System.DateTime.Now);
	} 	
	/// <summary>
	/// Same flow as UploadJumpStateArray, for the rotations under the _QUA suffix.
	/// </summary>
	public IEnumerator UploadQuaternionArray(Quaternion[] quatenion_,string _tag)
	{
		
		_tag = _tag+"_QUA";
		yield return new WaitForSeconds(1.0f);
		UnityEngine.Debug.Log("UploadQuaternionArray : "+System.DateTime.Now);
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

		//This code will upload our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Upload<Quaternion>(quatenion_));
		if (web.isError)
		{
			UnityEngine.Debug.LogError(web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForUploadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showGoToMainMenuButton",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			
			
			GOTplayerQUAWorldBestUPLOAD = true;
		}
		
		
		
		UnityEngine.Debug.Log("UploadQuaternionArray : "+System.DateTime.Now);
	} 	
	/// <summary>
	/// Same flow as the other uploads, for positions under _POS. Here the suffix is added after the
	/// delay, which gives the same tag.
	/// </summary>
	public IEnumerator UploadVectorArray(Vector3[] vector3_,string _tag)
	{

		yield return new WaitForSeconds(1.0f);
		UnityEngine.Debug.Log("UploadVectorArray : "+System.DateTime.Now+"  : "+vector3_.Length);
		
		_tag = _tag+"_POS";
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

		//This code will upload our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Upload<Vector3>(vector3_));
		if (web.isError)
		{
			UnityEngine.Debug.LogError(web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForUploadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showGoToMainMenuButton",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			
			
			GOTplayerPOSWorldBestUPLOAD = true;
		}
		
		
		
		UnityEngine.Debug.Log("UploadVectorArray : "+System.DateTime.Now);
	} 	
	
	
	/// <summary>
	/// Posts the nickname and table name as form fields. The downloads call it only after error
	/// code "05", and it only logs the reply or the error.
	/// </summary>
	private IEnumerator deletePlayerData ( string nick, string _tablename){
		
		string _url="http://www.replayserver.example/showjumping2d/delete_by_nick.php";
		WWWForm form = new WWWForm();
		form.AddField ("nickname",nick);
		form.AddField ("tablename",_tablename);
		WWW www = new WWW(_url,form);
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error)){
		 UnityEngine.Debug.LogError("deletePlayerData ERROR : " + www.error);
		}else{
		UnityEngine.Debug.Log("deletePlayerData SUCESS : " + www.text);
		}
	}
	
	
	/// <summary>
	/// Downloads &lt;tag&gt;_QUA, saves it to a local file of that name and loads the array back
	/// from the file with the tag query. Any error cancels the download poll and shows the
	/// start-race button in place of the best-player button.
	/// </summary>
	public IEnumerator DownloadArrayQuaternion(string _tag,string _bestNick,string _tablename)
	{
	
		UnityEngine.Debug.Log("DownloadArrayQuaternion START : "+System.DateTime.Now);
		_tag = _tag+"_QUA";
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";
		

		//This code will download our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Download());
		if (web.isError)
		{
			// Error code "05" also starts deletePlayerData for the best player's nickname in this
			// table.
			if(web.errorCode == "05"){
			StartCoroutine(deletePlayerData(_bestNick,_tablename));
			}
			
			UnityEngine.Debug.LogError("DownloadArrayQuaternion ERROR : "+web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForDownloadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showStartRaceButton",SendMessageOptions.DontRequireReceiver);

			
		}
		else
		{
			UnityEngine.Debug.Log(web.text);
			//Here we receive our array
			
			//save file
			web.SaveToFile(_tag+".txt");
			// Replaces the preallocated array, so its length is now whatever was saved on the
			// server.
			playerQUAWorldBest = ES2.LoadArray<Quaternion>(_tag+".txt"+"?tag="+_tag);
			
			UnityEngine.Debug.Log("DownloadArrayQuaternion SUCCESS : "+System.DateTime.Now+" tag : "+_tag);
			GOTplayerQUAWorldBest = true;
		}

	}
	/// <summary>
	/// Same flow as DownloadArrayQuaternion for the positions (_POS). Its success log includes the
	/// loaded length.
	/// </summary>
	public IEnumerator DownloadArrayVector(string _tag,string _bestNick,string _tablename)
	{
		
		UnityEngine.Debug.Log("DownloadArrayVector START : "+System.DateTime.Now);
		
		_tag = _tag+"_POS";
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";
		

		//This code will download our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Download());
		if (web.isError)
		{
			if(web.errorCode == "05"){
			StartCoroutine(deletePlayerData(_bestNick,_tablename));
			}
			UnityEngine.Debug.LogError("DownloadArrayVector ERROR : "+web.errorCode + ":" + web.error);
			
			this.CancelInvoke("checkForDownloadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showStartRaceButton",SendMessageOptions.DontRequireReceiver);
			
			
		}
		else
		{
			UnityEngine.Debug.Log(web.text);
			//Here we receive our array
			
			//save file
			web.SaveToFile(_tag+".txt");
			// Playback of the best run ends at the first zero position, or at arrayDimension,
			// whichever comes first.
			playerPOSWorldBest = ES2.LoadArray<Vector3>(_tag+".txt"+"?tag="+_tag);
			
			UnityEngine.Debug.Log("DownloadArrayVector SUCCESS : "+System.DateTime.Now+" tag : "+_tag+" POS lenght "+playerPOSWorldBest.Length);
			GOTplayerPOSWorldBest = true;
		}

	}	
	/// <summary>
	/// Same flow as DownloadArrayQuaternion for the gait states (_ANI), which are stored as
	/// HorseState values.
	/// </summary>
	public IEnumerator DownloadHorseStateVector(string _tag,string _bestNick,string _tablename)
	{

		
		
		UnityEngine.Debug.Log("DownloadHorseStateVector START : "+System.DateTime.Now);
		
		_tag = _tag+"_ANI";
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

		//This code will download our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Download());
		if (web.isError)
		{
			if(web.errorCode == "05"){
			StartCoroutine(deletePlayerData(_bestNick,_tablename));
			}
			UnityEngine.Debug.LogError("DownloadHorseStateVector ERROR : "+web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForDownloadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showStartRaceButton",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			UnityEngine.Debug.Log(web.text);
			//Here we receive our array
			
			//save file
			web.SaveToFile(_tag+".txt");
			playerHorseStateAWorldBest = ES2.LoadArray<HorseState>(_tag+".txt"+"?tag="+_tag);
			
			UnityEngine.Debug.Log("DownloadHorseStateVector SUCCESS : "+System.DateTime.Now+" tag : "+_tag);
			GOTplayerHorseStateAWorldBest = true;
		}

	}	
	/// <summary>
	/// Same flow as DownloadArrayQuaternion for the jump flags (_JUM). It is the last of the four
	/// flags the download poll waits for.
	/// </summary>
	public IEnumerator DownloadJumpingState(string _tag,string _bestNick,string _tablename)
	{
		
		
	
		UnityEngine.Debug.Log("DownloadJumpingState START : "+System.DateTime.Now);
		
		
		_tag = _tag+"_JUM";
		string myURL = "https://www.replayserver.example/showjumping2d/ES2.php";
		myURL += "?webfilename="+_tag+".txt&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

		//This code will download our array
		ES2Web web = new ES2Web(myURL+"&tag="+_tag);

		yield return StartCoroutine(web.Download());
		if (web.isError)
		{
			if(web.errorCode == "05"){
			StartCoroutine(deletePlayerData(_bestNick,_tablename));
			}
			UnityEngine.Debug.LogError("DownloadJumpingState ERROR : "+web.errorCode + ":" + web.error);
			this.CancelInvoke("checkForDownloadBestPlayerData");
            GameObject.FindGameObjectWithTag("GameController").SendMessage("showStartRaceButton",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			UnityEngine.Debug.Log(web.text);
			//Here we receive our array
			
			//save file
			web.SaveToFile(_tag+".txt");
			playerJumpStateAWorldBest = ES2.LoadArray<bool>(_tag+".txt"+"?tag="+_tag);
			
			UnityEngine.Debug.Log("DownloadJumpingState SUCCESS : "+System.DateTime.Now+" tag : "+_tag);
			GOTplayerJumpStateAWorldBest = true;
			
		}
		

	}	
}
