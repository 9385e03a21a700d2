/*
 * Runs the main menu scene. Awake resets time, stores a device identifier once and copies the
 * inspector's FPS and test-database flags into PlayerPrefs as 1 or 0. Start restores quality, turn
 * and gyroscope settings from PlayerPrefs into BBStaticVariable and, when enabled, asks for a
 * nickname. GotMenuButtonClick swaps windows and records the chosen level in BBStaticVariable. It
 * then opens the "loading" scene, so a level button must be pressed before a course button.
 * setScrollButtColor tints the course buttons green from per-course completion flags.
 */
using UnityEngine;
using System;

public class BBmenuController : MonoBehaviour
{

    public GameObject chooseLevelWindow;
    public GameObject chooseLevelWindow_2D;
    public GameObject BaseMenuWindow;
    public GameObject rankingWindow;
    public GameObject GPlayServiceWindow;
    public GameObject HelpWindows;
    
    public GameObject checkForNickname;
    
    public GameObject mobileSettings;
    
    /// <summary>
    /// Copied into PlayerPrefs in Awake as 1 (true) or 0 (false), so it can be read from there.
    /// </summary>
    public bool disableFPS = true;
    
     public bool useTESTDb=false;
     public bool useNickName=true;
    
    
    /// <summary>
    /// Takes a string because both the UI and PlayerPrefs supply text. int.Parse throws on a
    /// non-numeric value such as "". The parsed number is used as a quality level index.
    /// </summary>
    public void setQuality (string _val)
    {

        int qualityValue = int.Parse (_val);
        QualitySettings.SetQualityLevel (qualityValue);
    }
    
    /// <summary>
    /// Reads the toggle state from the passed object's UIToggle and changes only the static value;
    /// the log prints the stored PlayerPrefs entry next to it for comparison.
    /// </summary>
    public void setUseGyroscopeValue (GameObject _val)
    { 
        BBStaticVariable.useGyroscope = _val.GetComponent<UIToggle> ().value;
        Debug.Log ("*** setUseGyroscopeValue *** useGyroscope : " + PlayerPrefs.HasKey ("useGyroscope") + " - " + PlayerPrefs.GetInt ("useGyroscope") + " - " + BBStaticVariable.useGyroscope);
    }
    
    /// <summary>
    /// Any non-zero value counts as on. For example, 5 sets true and only 0 sets false.
    /// </summary>
    void _setUseGyroscopeValue (int _val)
    {
        if (_val == 0) {
            BBStaticVariable.useGyroscope = false;
            
        } else {
           BBStaticVariable.useGyroscope = true;
        }
        Debug.Log ("*** _setUseGyroscopeValue *** useGyroscope : " + PlayerPrefs.HasKey ("useGyroscope") + " - " + PlayerPrefs.GetInt ("useGyroscope") + " - " + BBStaticVariable.useGyroscope);
    }
    
    public void setTurnSpeedValue (string _val)
    {

        // Matches exact strings. For example, "25" or "20.0" match no case, so turnSpeedValue
        // keeps its current value.
        switch (_val) {
            case "20":
                BBStaticVariable.turnSpeedValue = 20;
                break;
            case "30":
                BBStaticVariable.turnSpeedValue = 30;
                break;
            case "40":
                BBStaticVariable.turnSpeedValue = 40;
                break;
            case "50":
                BBStaticVariable.turnSpeedValue = 50;
                break;
        }
        Debug.Log ("*** setTurnSpeedValue *** turnSpeedValue : " + PlayerPrefs.HasKey ("turnSpeedValue") + " - " + PlayerPrefs.GetString ("turnSpeedValue") + " - " + BBStaticVariable.turnSpeedValue);
    
    }
    
    public void setTurnAtValue (string _val)
    {
        // This is a string comparison, not a numeric one. For example, "0.10" matches no case and
        // turnAtValue stays as it was.
        switch (_val) {
            case "0.1":
                BBStaticVariable.turnAtValue = 0.1f;
                break;
            case "0.2":
                BBStaticVariable.turnAtValue = 0.2f;
                break;
            case "0.3":
                BBStaticVariable.turnAtValue = 0.3f;
                break;
            case "0.4":
                BBStaticVariable.turnAtValue = 0.4f;
                break;
        }
        Debug.Log ("*** setTurnAtValue *** tutnat : " + PlayerPrefs.HasKey ("turnAtValue") + " - " + PlayerPrefs.GetString ("turnAtValue") + " - " + BBStaticVariable.turnAtValue);
        
        
    }
    
	// Use this for initialization
	void Awake () {
        // timeScale is global and survives scene loads, so setting it to 1 restores normal speed
        // if the previous scene changed it.
        Time.timeScale = 1;
        
        // Written only when the key is missing, so the first stored identifier is kept on later
        // launches.
        if (!PlayerPrefs.HasKey ("MY_UNIQUE_IDENTIFIER"))
        {
            PlayerPrefs.SetString ("MY_UNIQUE_IDENTIFIER",SystemInfo.deviceUniqueIdentifier);  
        }
        
        // Cleared on every menu entry, so the flag is true only right after the play-your-course
        // button.
        BBStaticVariable.isMyCreateCourse = false;
        if (disableFPS) {
            PlayerPrefs.SetInt ("disableFPS", 1);
        } else {
            PlayerPrefs.SetInt ("disableFPS", 0);
        }
        if (useTESTDb) {
            PlayerPrefs.SetInt ("useTESTDb", 1);
            Debug.Log ("****************************ATTENZIONE***USANDO******TEST DB*******************************");
            
        } else {
            PlayerPrefs.SetInt ("useTESTDb", 0);
        }
      // Destroy completes at the end of the frame. From then on, Unity's null check treats
      // HelpWindows as null, so the if(HelpWindows) guards below skip it.
      GameObject.Find("helpButton").SetActive(false);
      Destroy(HelpWindows);
	}
	
	// Use this for initialization
	void Start () {
    
        // Keeps the screen from dimming while the menu is shown.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log ("qualityValue : "+PlayerPrefs.HasKey ("qualityValue"));
        // On first run, with no stored value, quality index 2 is applied.
        if (!PlayerPrefs.HasKey ("qualityValue")) {
            setQuality ("2");
        } else {
            setQuality (PlayerPrefs.GetString ("qualityValue"));
        }
        
        Debug.Log ("setQuality : " + PlayerPrefs.HasKey ("setQuality") + " - " + PlayerPrefs.GetString ("setQuality"));
        
        Debug.Log ("tutnat : " + PlayerPrefs.HasKey ("turnAtValue"));
        // With no stored key, turnAtValue keeps its BBStaticVariable default of 0.1. The same
        // holds for turnSpeedValue (30) below.
        if (!PlayerPrefs.HasKey ("turnAtValue")) {
            
            
        } else {
            setTurnAtValue (PlayerPrefs.GetString ("turnAtValue"));
        }
        
        Debug.Log ("tutnat : " + PlayerPrefs.HasKey ("turnAtValue") + " - " + PlayerPrefs.GetString ("turnAtValue") + " - " + BBStaticVariable.turnAtValue);
        
        Debug.Log ("turn speed : " + PlayerPrefs.HasKey ("turnSpeedValue"));
        if (!PlayerPrefs.HasKey ("turnSpeedValue")) {
            
        } else {
            setTurnSpeedValue (PlayerPrefs.GetString ("turnSpeedValue"));
        }
        Debug.Log ("turnSpeedValue : " + PlayerPrefs.HasKey ("turnSpeedValue") + " - " + PlayerPrefs.GetString ("turnSpeedValue") + " - " + BBStaticVariable.turnSpeedValue);
        Debug.Log ("useGyroscope : " + PlayerPrefs.HasKey ("useGyroscope"));
        // A missing key is treated as 1, so the gyroscope starts enabled.
        if (!PlayerPrefs.HasKey ("useGyroscope")) {
            
            _setUseGyroscopeValue (1);
            
        } else {
            _setUseGyroscopeValue (PlayerPrefs.GetInt ("useGyroscope"));
        }
        Debug.Log ("useGyroscope : " + PlayerPrefs.HasKey ("useGyroscope") + " - " + PlayerPrefs.GetInt ("useGyroscope") + " - " + BBStaticVariable.useGyroscope);
        
       
        // ************** gestione riconoscimento username per mobile *********
if(useNickName){ 
        // GetString returns an empty string for a missing key.
        string username=PlayerPrefs.GetString("PlayerNickName");
        Debug.Log("nickname : "+username);
        
        // Contains matches anywhere in the name, so "Anonymous42" also opens the nickname dialog.
        if (String.IsNullOrEmpty(username)||username.Contains("Anonymous"))
        {
            // mostro finestra di dialogo per inserire username per leaderboard
            checkForNickname.SetActive(true);
            BaseMenuWindow.SetActive(false);
        }
}



}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region buttonaspect

    //Metodo chiamato dopo ogni singolo pulsante cliccato ***************************ATTENZIONE*************************IMPORTANTE
	void GotMenuButtonClick (GameObject _go)
	{
	// Dispatches on the sender's GameObject name, which BBUIButtonMessage passes as the message
	// argument.
	switch (_go.name) {
	case "1":
	case "2":
	case "3":
	case "4":
	case "5":
	case "6":
	case "7":
	case "8":
	case "9":
	case "10":
	case "11":
	case "12":

        // In ranking mode, the course number is forwarded as a string to the panel found by name,
        // and no scene loads.
        if (!BBStaticVariable.isRankingButtonCommand) {
			// This case never sets levelToLoad, so the scene loads with whatever key the earlier
			// level button stored.
			BBStaticVariable.currentLevelCourse = int.Parse (_go.name);

			// Loads directly rather than through BBLoadlevel, which would overwrite levelToLoad
			// with "loading".
			Application.LoadLevel ("loading");
		} else {
			GameObject.Find ("BBPanelViewRanking").SendMessage ("gotSelectedForRanking",_go.name,SendMessageOptions.DontRequireReceiver); 
			
		}
	
	break;

			// For example, the desert button stores "desert", code 1 and 3D mode. It then greens
			// courses whose level_done_1_n flag is 1.
			case "BUTTON_LEVEL_1_DESERT":

            chooseLevelWindow.SetActive(true);
            BaseMenuWindow.SetActive(false);
			setScrollButtColor ("BUTTON_LEVEL_1_DESERT");
            BBStaticVariable.levelToLoad="desert";
            BBStaticVariable.currentLevelNAME_Code=1; // Deserto
            BBStaticVariable.currentLevelCourseIS_2D=false;
            if(HelpWindows)
            HelpWindows.SetActive(false);
            break;
			case "BUTTON_LEVEL_1_VILLAGE":
           BaseMenuWindow.SetActive(false);
			chooseLevelWindow.SetActive(true);
			setScrollButtColor ("BUTTON_LEVEL_1_VILLAGE");
        BBStaticVariable.levelToLoad="village";
             BBStaticVariable.currentLevelNAME_Code=2;
            BBStaticVariable.currentLevelCourseIS_2D=false;
         if(HelpWindows)
         HelpWindows.SetActive(false);
           break;
			
			// Shares code 1 with the 3D desert. The 2D flag, its own window and the "_2d" suffix
			// on completion keys tell them apart.
			case "BUTTON_LEVEL_1_DESERT_2D":
			BaseMenuWindow.SetActive(false);
			chooseLevelWindow_2D.SetActive(true);
			setScrollButtColor("BUTTON_LEVEL_1_DESERT_2D");
			BBStaticVariable.levelToLoad="desert_2d";
            BBStaticVariable.currentLevelNAME_Code=1; // Deserto
            BBStaticVariable.currentLevelCourseIS_2D=true;
             if(HelpWindows)
             HelpWindows.SetActive(false);
           break;
			
            case "BUTTON_CUSTOMIZE_AVATAR":
			BaseMenuWindow.SetActive(false);
            // The avatar controller is found by name and, once done, is expected to send
            // gotDoneCustomize to show the menu again.
            GameObject.Find("SetAvatarController").SendMessage("startSetAvatar");
            if(HelpWindows)
            HelpWindows.SetActive(false);
            break;
            
            case "BUTTON_RANKING":
            BaseMenuWindow.SetActive(false);
            rankingWindow.SetActive(true);
            if(HelpWindows)
            HelpWindows.SetActive(false);
			break;
			
            
              case "BUTTON_ShowJumping_1":
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.galladex.showjumping");
            break;
            
            
            case "BUTTON_ShowJumping_2":
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.galladex.ShowJumpingTwo");
            break;
            
            
            
			case "BUTTON_GPlayService":
			BaseMenuWindow.SetActive(false);
			GPlayServiceWindow.SetActive(true);
			// OnEnable has already run inside SetActive while this menu window was inactive, and
			// GameObject.Find cannot see inactive objects. Setting the field here gives the
			// panel's close button a window to reactivate.
			GPlayServiceWindow.GetComponent<BBGplayController>().mainMenuWindow=BaseMenuWindow;
			break;
			case "BUTTON_GPlayClose":
			BaseMenuWindow.SetActive(true);
			GPlayServiceWindow.SetActive(false);
			break;
            case "BUTTON_HELP":
            if(HelpWindows.activeSelf){
                           HelpWindows.SetActive(false);
            }
            else{
                HelpWindows.SetActive(true);
            }
			
			break;
            
             case "BUTTON_CREATE_COURSE":
            
			// Goes through BBLoadlevel, so levelToLoad becomes the scene name "createCourse".
			BBStaticVariable.BBLoadlevel("createCourse");
			break;
            case "BUTTON_PLAY_YOUR_COURSE":
			// No level button precedes this one, so the 2D desert selection is set here before
			// loading.
			BBStaticVariable.isMyCreateCourse=true;
             BBStaticVariable.levelToLoad="desert_2d";
            BBStaticVariable.currentLevelNAME_Code=1; // Deserto
            BBStaticVariable.currentLevelCourseIS_2D=true;
             if(HelpWindows)
             HelpWindows.SetActive(false);
            
            Application.LoadLevel("loading");
			break;
            
            case "BUTTON_TORNEO":
			 
			BBStaticVariable.BBLoadlevel("torneo");
			break;
			#endregion
			
			
        }
    }
    
    
    /// <summary>
    /// Shows the menu window again after the avatar screen, which BUTTON_CUSTOMIZE_AVATAR hid.
    /// </summary>
    void gotDoneCustomize ()
    {
        BaseMenuWindow.SetActive (true);
    }
    
    void setScrollButtColor (string buttName)
    {
        // Every button with this tag must be named by its course number, because int.Parse below
        // throws on any other name.
        GameObject[] _gos = GameObject.FindGameObjectsWithTag ("scrollButtons");
        int level = 0;
        int course;
        int doneBit;
        // The buttons are shared between levels, so each choice starts from the plain colour.
        foreach (GameObject go in _gos) {
            // The same buttons serve every level, so each selection starts from white before the
            // completed courses are marked.
            go.GetComponent<UISprite> ().color = Color.white;
        }
        
        switch (buttName) {
        
                    case "BUTTON_LEVEL_1_DESERT":
                level = 1;
                foreach (GameObject go in _gos) {
                      course = int.Parse (go.name);
                    // For example, village course 3 reads "level_done_2_3". GetInt returns 0 for a
                    // missing key, so unplayed courses stay white and only a stored 1 turns green.
                    doneBit = PlayerPrefs.GetInt ("level_done_" + level.ToString () + "_" + course.ToString ());
                    if (doneBit == 1) {
                        go.GetComponent<UISprite> ().color = Color.green;
                    }
                }
                break;
			case "BUTTON_LEVEL_1_VILLAGE":
                level = 2;
                foreach (GameObject go in _gos) {
                      course = int.Parse (go.name);
                    doneBit = PlayerPrefs.GetInt ("level_done_" + level.ToString () + "_" + course.ToString ());
                    if (doneBit == 1) {
                        go.GetComponent<UISprite> ().color = Color.green;
                    }
                }
                break;
			case "BUTTON_LEVEL_1_DESERT_2D":
                level = 1;
                foreach (GameObject go in _gos) {
                      course = int.Parse (go.name);
                    // 2D keys add a suffix, for example "level_done_1_3_2d", so 2D and 3D desert
                    // progress are tracked separately.
                    doneBit = PlayerPrefs.GetInt ("level_done_" + level.ToString () + "_" + course.ToString () + "_2d");
                    if (doneBit == 1) {
                        go.GetComponent<UISprite> ().color = Color.green;
                    }
                }
                break;
        }
        
    }
    
    
}
