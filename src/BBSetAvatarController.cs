/*
 * Lets the player pick a horse breed and cycle horse and jockey textures, saving each choice in
 * PlayerPrefs where BBSetHorseColor reads it back. Start counts each texture array and restores
 * the breed highlight from the saved "HORSE_RAZZA_SELECTED" value. GotMenuButtonClick switches on
 * the clicked object's name. Breed buttons save "ARAB" or "HANO" and open setWindow, color buttons
 * advance an index and save it, and the done button closes CustomizeWindow and notifies the
 * GameController-tagged object.
 */
using UnityEngine;

public class BBSetAvatarController : MonoBehaviour
{
	public GameObject CustomizeWindow;
	public GameObject setWindow;
	
	public GameObject SpriteArabianSelected;
	public GameObject SpriteHanoverianSelected;
	
	//HANoverian texture
	public Texture[] hanoverianTexutureList;
	public Texture[] arabianTexutureList;
	
	public SkinnedMeshRenderer hanoverianMeshRenderer;
	public SkinnedMeshRenderer arabianMeshRenderer;
	
	/// <summary>
	/// Both horse color buttons share this index, so after switching breed it continues from the
	/// index reached on the other breed's list; it is saved as "HORSE_COLOR_CODE".
	/// </summary>
	private int currentHorseColorSelected =0;
	private int totHanoverianColors =0;
	private int totArabicColors =0;
	
	//Jockey Collor
	public Texture[] jokeyTexutureList;
	public SkinnedMeshRenderer hanoverianJOKEYMeshRenderer;
	public SkinnedMeshRenderer arabianJOKEYMeshRenderer;
	
	/// <summary>
	/// One index serves both jockey buttons, since both breeds draw from the same
	/// jokeyTexutureList.
	/// </summary>
	private int currentJokeyColorSelected =0;
	private int totJokeyColor =0;
	
	
	// Use this for initialization
	void Start () {
		totArabicColors= arabianTexutureList.Length;
		
		totHanoverianColors= hanoverianTexutureList.Length;

		//JckeyyColor
		totJokeyColor =jokeyTexutureList.Length;
		
		// Any saved value other than "ARAB" highlights Hanoverian; with no saved key, "HANO" is
		// stored as the default and neither sprite is changed.
		if(PlayerPrefs.HasKey("HORSE_RAZZA_SELECTED")){
		string razzaSlected = PlayerPrefs.GetString("HORSE_RAZZA_SELECTED");
			
		if(razzaSlected == "ARAB"){
			SpriteArabianSelected.SetActive(true);
			SpriteHanoverianSelected.SetActive(false);
		}else{
			SpriteArabianSelected.SetActive(false);
			SpriteHanoverianSelected.SetActive(true);
		}
		}else{
			
			PlayerPrefs.SetString("HORSE_RAZZA_SELECTED","HANO");
			
			
		}
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void startSetAvatar(){
		
		CustomizeWindow.SetActive(true);
	}
	
	/// <summary>
	/// The case labels must match the button GameObject names exactly, and a name that matches no
	/// case does nothing.
	/// </summary>
	private void GotMenuButtonClick(GameObject _go){
		switch(_go.name){
		case "ArabianHORSERazzaSelected":
			PlayerPrefs.SetString("HORSE_RAZZA_SELECTED","ARAB");
			SpriteHanoverianSelected.SetActive(false);
			SpriteArabianSelected.SetActive(true);
			setWindow.SetActive(true);
			break;
		case "HanoverianHORSERazzaSelected":
			PlayerPrefs.SetString("HORSE_RAZZA_SELECTED","HANO");
			SpriteArabianSelected.SetActive(false);
			SpriteHanoverianSelected.SetActive(true);
			setWindow.SetActive(true);
			break;
			
		case "HanoverianHORSEChangeColor":
			
			// Wraps to 0 after the last texture, so with 3 textures the index goes 0, 1, 2, 0; the
			// >= also resets an index that the Arabian button left beyond this list's end.
			if(currentHorseColorSelected >=(totHanoverianColors-1)  ){
				currentHorseColorSelected =0;
			}else{
				currentHorseColorSelected ++;
			}
			
			hanoverianMeshRenderer.material.mainTexture = hanoverianTexutureList[currentHorseColorSelected];
			
			PlayerPrefs.SetInt("HORSE_COLOR_CODE",currentHorseColorSelected);
			
			UnityEngine.Debug.Log("currentHorseColorSelected -----> "+currentHorseColorSelected+"  "+totHanoverianColors );
			break;
			
		case "ArabianHORSEChangeColor":
			
			
			if(currentHorseColorSelected >=(totArabicColors-1)  ){
				currentHorseColorSelected =0;
			}else{
				currentHorseColorSelected ++;
			}
			
			arabianMeshRenderer.material.mainTexture = arabianTexutureList[currentHorseColorSelected];
			
			PlayerPrefs.SetInt("HORSE_COLOR_CODE",currentHorseColorSelected);
			
			UnityEngine.Debug.Log("currentHorseColorSelected -----> "+currentHorseColorSelected+"  "+totArabicColors );
			break;
			
			//CHANGE JCOKEY COLOR
			
			case "ArabianJOKEYChangeColor":
			
			
			// Wraps after the last jockey texture, so with 4 textures an index of 3 becomes 0.
			if(currentJokeyColorSelected ==(totJokeyColor-1)  ){
				currentJokeyColorSelected =0;
			}else{
				currentJokeyColorSelected ++;
			}
			
			arabianJOKEYMeshRenderer.material.mainTexture = jokeyTexutureList[currentJokeyColorSelected];
			
			PlayerPrefs.SetInt("JOKEY_COLOR_CODE",currentJokeyColorSelected);
			
			UnityEngine.Debug.Log("currentHorseColorSelected -----> "+currentJokeyColorSelected+"  "+totJokeyColor );
			break;
			
			case "HanoverianJOKEYChangeColor":
			
			
			if(currentJokeyColorSelected ==(totJokeyColor-1)  ){
				currentJokeyColorSelected =0;
			}else{
				currentJokeyColorSelected ++;
			}
			
			hanoverianJOKEYMeshRenderer.material.mainTexture = jokeyTexutureList[currentJokeyColorSelected];
			
			PlayerPrefs.SetInt("JOKEY_COLOR_CODE",currentJokeyColorSelected);
			
			UnityEngine.Debug.Log("currentHorseColorSelected -----> "+currentJokeyColorSelected+"  "+totJokeyColor );
			break;
			
			
		case "ChangeColorSET_DONE":
			CustomizeWindow.SetActive(false);
			// DontRequireReceiver stops SendMessage from logging an error when no script on the
			// GameController-tagged object defines gotDoneCustomize.
			GameObject.FindGameObjectWithTag("GameController").SendMessage("gotDoneCustomize",SendMessageOptions.DontRequireReceiver);
			break;
		}
		
		
		
		
	}
}
