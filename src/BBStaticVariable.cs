/*
 * Holds game-wide state in static fields, which survive scene loads, so the menu can record the
 * chosen level, course, 2D mode and control settings before the "loading" scene opens. It also
 * holds per-course achievement and leaderboard IDs. It maps a level and course to those IDs, so
 * progress can be reported to the game services. BBLoadlevel records a scene key and then opens
 * the "loading" scene, so the key must be set before the load.
 */
using UnityEngine;
using System;

public class BBStaticVariable
{
    public const string ani_IDLE_FERMO="Idle03";
    public const string ani_IDLE_MUOVE_TESTA="Idle01";
    public const string ani_IDLE_GRATTA_CON_PIEDE="Idle02";
    public const string ani_IDLE_IRREQUIETO="Idlle";
    public const string ani_DOPPIO_KICK_DIETRO="Attack01";
    
    public const string ani_WALK="Tarsus";
    public const string ani_GALLOP="Gallop";
    
    
    public static bool isChating;
    /// <summary>
    /// Set by the menu to a level key such as "desert", "village" or "desert_2d", or through
    /// BBLoadlevel to a scene name. It is set just before "loading" is opened and stays empty until
    /// then.
    /// </summary>
    public static string levelToLoad=string.Empty;
    public static string currentLevelNAME="Desert"; 
    /// <summary>
    /// Set to 1 by the desert buttons (3D and 2D) and to 2 by the village button;
    /// getLevelNameByCode turns it into a display name.
    /// </summary>
    public static int currentLevelNAME_Code=1; 
    /// <summary>
    /// Parsed from the clicked course button's name, so 1 to 12. It stays 7 until a course button
    /// has been pressed.
    /// </summary>
    public static int currentLevelCourse=7;
    public static bool currentLevelCourseIS_2D;
    /// <summary>
    /// The menu only accepts "0.1", "0.2", "0.3" or "0.4" for this value; any other stored string
    /// leaves the default of 0.1.
    /// </summary>
    public static float turnAtValue=.1f;
    /// <summary>
    /// The menu only accepts "20", "30", "40" or "50" for this value; anything else keeps the
    /// current value, which starts at 30.
    /// </summary>
    public static float turnSpeedValue=30;
    public static bool useGyroscope=true;
    
    /// <summary>
    /// When true, the menu's course buttons send their number to the ranking panel instead of
    /// starting a course.
    /// </summary>
    public static bool isRankingButtonCommand;
    
    /// <summary>
    /// Reset to false in the menu's Awake and set to true only by the play-your-course button.
    /// </summary>
    public static bool isMyCreateCourse;

    
    #region Success LeaderBoard
    /// <summary>
    /// Indexed by course number 1 to 12. They are read only by setAchievementForLevel.
    /// </summary>
    public static string achievementCourse1="YOUR_ACHIEVEMENT_ID_1";  
    public static string achievementCourse2="YOUR_ACHIEVEMENT_ID_2";  
    public static string achievementCourse3="YOUR_ACHIEVEMENT_ID_3";  
    public static string achievementCourse4="YOUR_ACHIEVEMENT_ID_4";  
    public static string achievementCourse5="YOUR_ACHIEVEMENT_ID_5";  
    public static string achievementCourse6="YOUR_ACHIEVEMENT_ID_6";  
    public static string achievementCourse7="YOUR_ACHIEVEMENT_ID_7";  
    public static string achievementCourse8="YOUR_ACHIEVEMENT_ID_8";  
    public static string achievementCourse9="YOUR_ACHIEVEMENT_ID_9";  
    public static string achievementCourse10="YOUR_ACHIEVEMENT_ID_10";  
    public static string achievementCourse11="YOUR_ACHIEVEMENT_ID_11";  
    public static string achievementCourse12="YOUR_ACHIEVEMENT_ID_12";
    #endregion
    
    #region ScoreAttack LeaderBoard
    /// <summary>
    /// Indexed by course number 1 to 12. They are read only by setLeaderboardForLevel.
    /// </summary>
    public static string leaderboardCourse1="YOUR_LEADERBOARD_ID_1"; 
    public static string leaderboardCourse2="YOUR_LEADERBOARD_ID_2"; 
    public static string leaderboardCourse3="YOUR_LEADERBOARD_ID_3"; 
    public static string leaderboardCourse4="YOUR_LEADERBOARD_ID_4"; 
    public static string leaderboardCourse5="YOUR_LEADERBOARD_ID_5"; 
    public static string leaderboardCourse6="YOUR_LEADERBOARD_ID_6"; 
    public static string leaderboardCourse7="YOUR_LEADERBOARD_ID_7"; 
    public static string leaderboardCourse8="YOUR_LEADERBOARD_ID_8"; 
    public static string leaderboardCourse9="YOUR_LEADERBOARD_ID_9"; 
    public static string leaderboardCourse10="YOUR_LEADERBOARD_ID_10"; 
    public static string leaderboardCourse11="YOUR_LEADERBOARD_ID_11"; 
    public static string leaderboardCourse12="YOUR_LEADERBOARD_ID_12"; 
    #endregion
    
    
    
    
    /// <summary>
    /// Only level 1 in 2D mode reaches the course switch. Any other level, a 3D course or a course
    /// outside 1 to 12 makes no call. For example, (1, 4, true) unlocks achievementCourse4, while
    /// (1, 4, false) does nothing.
    /// </summary>
    public static void setAchievementForLevel(int lev,int course,bool is2D){
        Debug.Log("---------------setAchievementForLevel------- level - course - id2D : "+lev+" - course : "+course+" - is2D : "+is2D);
        
        switch (lev)
        {
            case 1:
                if(is2D){
                switch (course)
                {
                    case 1:
                        PlayGameServices.unlockAchievement (achievementCourse1, true);
                        break;
                    case 2:
                        PlayGameServices.unlockAchievement (achievementCourse2, true);
                        break;
                    case 3:
                        PlayGameServices.unlockAchievement (achievementCourse3, true);
                        break;
                    case 4:
                        PlayGameServices.unlockAchievement (achievementCourse4, true);
                        break;
                    case 5:
                        PlayGameServices.unlockAchievement (achievementCourse5, true);
                        break;
                    case 6:
                        PlayGameServices.unlockAchievement (achievementCourse6, true);
                        break;
                    case 7:
                        PlayGameServices.unlockAchievement (achievementCourse7, true);
                        break;
                    case 8:
                        PlayGameServices.unlockAchievement (achievementCourse8, true);
                        break;
                    case 9:
                        PlayGameServices.unlockAchievement (achievementCourse9, true);
                         break;
                        case 10:
                        PlayGameServices.unlockAchievement (achievementCourse10, true);
                        break;
                    case 11:
                        PlayGameServices.unlockAchievement (achievementCourse11, true);
                        break;
                    case 12:
                        PlayGameServices.unlockAchievement (achievementCourse12, true);
                        break;
                }
                  
                }
                break;
        }
        
    }
    
    /// <summary>
    /// Same mapping as setAchievementForLevel. For example, (1, 12, true, 350) submits 350 to
    /// leaderboardCourse12, and every other combination submits nothing. The score is passed
    /// through unchanged with an empty third argument.
    /// </summary>
    public static void setLeaderboardForLevel(int lev,int course,bool is2D,int score){
        
        switch (lev)
        {
            case 1:
                if(is2D){ // quella nolla leaderboard per 2d
                switch (course)
                {
                    case 1:
                        PlayGameServices.submitScore (leaderboardCourse1, score, String.Empty);
                        break;
                    case 2:
                        PlayGameServices.submitScore (leaderboardCourse2, score, String.Empty);
                        break;
                    case 3:
                        PlayGameServices.submitScore (leaderboardCourse3, score, String.Empty);
                        break;
                    case 4:
                        PlayGameServices.submitScore (leaderboardCourse4, score, String.Empty);
                        break;
                    case 5:
                        PlayGameServices.submitScore (leaderboardCourse5, score, String.Empty);
                        break;
                    case 6:
                        PlayGameServices.submitScore (leaderboardCourse6, score, String.Empty);
                        break;
                    case 7:
                        PlayGameServices.submitScore (leaderboardCourse7, score, String.Empty);
                        break;
                    case 8:
                        PlayGameServices.submitScore (leaderboardCourse8, score, String.Empty);
                        break;
                    case 9:
                        PlayGameServices.submitScore (leaderboardCourse9, score, String.Empty);
                        break;
                        case 10:
                        PlayGameServices.submitScore (leaderboardCourse10, score, String.Empty);
                        break;
                    case 11:
                        PlayGameServices.submitScore (leaderboardCourse11, score, String.Empty);
                        break;
                    case 12:
                        PlayGameServices.submitScore (leaderboardCourse12, score, String.Empty);
                        break;
                }
                }
                break;
        }
        
        
    }
    
    /// <summary>
    /// Codes 1 and 2 return display names. Any other code, including 0, returns an empty string
    /// rather than throwing.
    /// </summary>
    public static string getLevelNameByCode(int code){
        
        switch (code)
        {
            case 1:
                return "Country Forest";
            case 2:
                return "Village";
             default:
                return String.Empty;
            
        }
        
        
    }
    
    /// <summary>
    /// The key is stored before the load because static fields outlive the scene change. Callers
    /// pass scene names such as "createCourse" or "torneo", which overwrite any level key set
    /// earlier.
    /// </summary>
    public static void BBLoadlevel(string levToLoad){
        levelToLoad = levToLoad;
        Application.LoadLevel("loading");
    }
    
}
