/*
 * Trigger volume that tells the GameController-tagged object to start or stop the race when a
 * collider tagged "PlayerTrigger" enters it.
 */
using UnityEngine;


public class BBStartEndingRaceController : MonoBehaviour
{
	public bool isStartingGameTrigger = false;

	public bool isEndingGameTrigger = false;
	
	// Use this for initialization
	void Start ()
	{

	
	}

	// Update is called once per frame
	void Update ()
	{

	}

	private void OnTriggerEnter(Collider other){

		if(other.tag == "PlayerTrigger"){
			
			UnityEngine.Debug.Log("[BBStartEndingRaceController] other : " + other.tag + " - " +other.name +"  isStartingGameTrigger : " + isStartingGameTrigger);
			UnityEngine.Debug.Log("[BBStartEndingRaceController] other : " + other.tag + " - " +other.name +"  isEndingGameTrigger : " + isEndingGameTrigger);
			
			// The two flags are checked separately, so a trigger with both set sends startRace and
			// then stopRace.
			if(isStartingGameTrigger){
			GameObject.FindGameObjectWithTag("GameController").SendMessage("startRace",SendMessageOptions.DontRequireReceiver);	
				
			}

			if(isEndingGameTrigger){
			GameObject.FindGameObjectWithTag("GameController").SendMessage("stopRace",SendMessageOptions.DontRequireReceiver);	
			}
		}
	}

}
