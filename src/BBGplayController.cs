/*
 * Drives the game-services panel. Each time it is enabled, it looks up its windows by name and
 * shows the login button only while the player is not signed in. The public methods and the
 * name-based button handler open leaderboards, achievements or a share dialog, and each does
 * nothing unless the player is signed in. The close button swaps back to the main menu window that
 * BBmenuController assigns when it opens this panel.
 */
using UnityEngine;
using System;

public class BBGplayController : MonoBehaviour
{
	public GameObject GPlayLoginButton;
	public GameObject mainMenuWindow;
	public GameObject GPlayServiceWindow;
	
    void OnEnable ()
    {
        // Found by name each time it is enabled, the login button and menu window only while not
        // yet set; Find returns null for inactive objects, so these must be active at that moment.
        if (!GPlayLoginButton) {
            GPlayLoginButton = GameObject.Find ("BUTTON_GPlayLogin");
        }
        if (!mainMenuWindow) {
            mainMenuWindow = GameObject.Find ("BaseMenuWindow");
        }
        // Unlike the two fields above, this one is looked up again on every enable, so a reference
        // set in the inspector is replaced by the object named GPlayWindow.
        GPlayServiceWindow = GameObject.Find ("GPlayWindow");
        

        // The button's visibility follows the sign-in state only at enable time, so a sign-in that
        // finishes while the panel is open does not hide it.
        if (PlayGameServices.isSignedIn ()) {
            GPlayLoginButton.SetActive (false);
        } else {
            GPlayLoginButton.SetActive (true);
        }
    }

    public void showRanking ()
    {
        Debug.Log ("got showRanking message*********");
        if (PlayGameServices.isSignedIn ()) {
            PlayGameServices.showLeaderboards ();
        } else {
        }
    }

    public void showRisultati ()
    {
        Debug.Log ("got showRisultati message*********");
        if (PlayGameServices.isSignedIn ()) {
            PlayGameServices.showAchievements ();
        } else {
        }
    }
	
	public void showShareDialog(){
		if(PlayGameServices.isSignedIn()){ 
			String _message="Hello let's play Show Jumping!";
			
        	String _img = "http://www.showjumping.example";
        	PlayGameServices.showShareDialog(_message, _img);
        
		}  else { 
		}
	}
	
	
    /// <summary>
    /// Only starts authentication; the login button is hidden the next time this panel is enabled,
    /// not here.
    /// </summary>
    public void gotLogin ()
    {
        PlayGameServices.authenticate ();
    }


    #region buttonaspect

    /// <summary>
    /// Private and taking a GameObject, it matches what BBUIButtonMessage.Send passes through
    /// SendMessage, and it dispatches on the clicked button's name.
    /// </summary>
    void gotGPlayServiceButtonClick (GameObject _go)
    {
        switch (_go.name) {		
            
            
            // Relies on mainMenuWindow being set, either by OnEnable or by BBmenuController when
            // it opens this panel.
            case "BUTTON_GPlayClose":
			mainMenuWindow.SetActive(true);
			GPlayServiceWindow.SetActive(false);
               break;
		
			case "BUTTON_GPlayLogin":
            	PlayGameServices.authenticate ();
			break;
			
			case "BUTTON_GPlayServiceAchievement":
            Debug.Log ("got showRisultati message*********");
            if (PlayGameServices.isSignedIn ()) {
                PlayGameServices.showAchievements ();
            } else {
            }
			break;
			
			case "BUTTON_GPlayServiceLeaderBoard":
        Debug.Log ("got showRanking message*********");
        if (PlayGameServices.isSignedIn ()) {
            PlayGameServices.showLeaderboards ();
        } else {
        }
			
			break;
			case "BUTTON_GPlayServiceSHARE":
		if(PlayGameServices.isSignedIn()){ 
			String  _message = "Hello let's play Show Jumping Two!";
        
        String _img = "http://www.showjumping.example";
        PlayGameServices.showShareDialog(_message, _img);
        
		}  else { 
		}

			break;
			
		}
				
		
	}
	
        #endregion
}
