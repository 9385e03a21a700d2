/*
 * Applies the saved horse and jockey texture choices to one horse model on Awake, using the
 * renderers of the breed chosen by the razzaHorse field.
 */
using UnityEngine;

public class BBSetHorseColor : MonoBehaviour {
	
	public enum RazzaHorse{
		hanoverian, arabian
	}
	
	public RazzaHorse razzaHorse;
	
	public Texture[] hanoverianTexutureList;
	public Texture[] arabianTexutureList;
	
	public SkinnedMeshRenderer hanoverianMeshRenderer;
	public SkinnedMeshRenderer arabianMeshRenderer;
	
	//Jockey Collor
	public Texture[] jokeyTexutureList;
	public SkinnedMeshRenderer hanoverianJOKEYMeshRenderer;
	public SkinnedMeshRenderer arabianJOKEYMeshRenderer;
	
	// Use this for initialization
	void Awake () {
		// GetInt returns 0 for a missing key, so an unsaved choice shows the first texture; the
		// same horse index is used with either breed's texture list.
		int currentHorseColorSelected = PlayerPrefs.GetInt("HORSE_COLOR_CODE");
		int currentJokeyColorSelected = PlayerPrefs.GetInt("JOKEY_COLOR_CODE");
		switch(razzaHorse){
		case RazzaHorse.hanoverian:
			
			hanoverianMeshRenderer.material.mainTexture = hanoverianTexutureList[currentHorseColorSelected];
			hanoverianJOKEYMeshRenderer.material.mainTexture = jokeyTexutureList[currentJokeyColorSelected];
			break;
		case RazzaHorse.arabian:
			arabianMeshRenderer.material.mainTexture = arabianTexutureList[currentHorseColorSelected];
			arabianJOKEYMeshRenderer.material.mainTexture = jokeyTexutureList[currentJokeyColorSelected];
			break;
			
		}
		
		
		
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
