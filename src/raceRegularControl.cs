using UnityEngine;

/// <summary>
/// An obstacle control of the course, on the objects tagged "raceControlTrigger": the horse's
/// PlayerTrigger passing it reports the control's number, when it counts for the race, and a
/// penalty when the horse is not jumping.
/// </summary>
public class raceRegularControl : MonoBehaviour
{
	public bool useRaceController=true;
	/// <summary>
	/// 1, 2, 3... in course order; BBGameController expects them in that order.
	/// </summary>
	public int idControlNumber=1;

	private void OnTriggerEnter(Collider other){

		if(other.tag == "PlayerTrigger"){

			GameObject gameController=GameObject.FindGameObjectWithTag("GameController");

			if(useRaceController){
				gameController.SendMessage("gotRaceControl",idControlNumber,SendMessageOptions.DontRequireReceiver);
			}

			if(!GameObject.FindGameObjectWithTag("Player").GetComponent<BBNewHorseController>().isJumping){
				gameController.SendMessage("gotPenalty",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
