using UnityEngine;

/// <summary>
/// The ridden horse, on both player horses: gait, jump, steering by keys or by the device tilt
/// with the menu's settings, animation and sound. On a 2D course it only runs along its course and
/// jumps, once the race has started.
/// </summary>
public class BBNewHorseController : MonoBehaviour
{
	public BBRecordingSystem.HorseState horseState=BBRecordingSystem.HorseState.idle;
	public bool isJumping=false;
	public bool canMove=true;
	public float jumpTime=1.0f;
	/// <summary>
	/// Speed of each gait in HorseState order: gallop, trotto, walk, idle, walkBack.
	/// </summary>
	public float[] gaitSpeed={12,6,2,0,-1};

	// Gaits from the slowest to the fastest, stepped by the arrow keys.
	BBRecordingSystem.HorseState[] gaitOrder={BBRecordingSystem.HorseState.walkBack,BBRecordingSystem.HorseState.idle,
		BBRecordingSystem.HorseState.walk,BBRecordingSystem.HorseState.trotto,BBRecordingSystem.HorseState.gallop};

	void Start () {
		if(BBStaticVariable.currentLevelCourseIS_2D){
			canMove=false;
		}
		setHorseState((int)horseState,false);
	}

	void Update () {

		if(!canMove || BBStaticVariable.isChating){
			return;
		}

		if(!BBStaticVariable.currentLevelCourseIS_2D){

			int gait=System.Array.IndexOf(gaitOrder,horseState);
			if(Input.GetKeyDown(KeyCode.UpArrow) && gait<gaitOrder.Length-1){
				setHorseState((int)gaitOrder[gait+1],isJumping);
			}
			if(Input.GetKeyDown(KeyCode.DownArrow) && gait>0){
				setHorseState((int)gaitOrder[gait-1],isJumping);
			}

			// The tilt turns only beyond turnAtValue, and only when the gyroscope is in use.
			float turn=0;
			if(Input.GetKey(KeyCode.LeftArrow) || (BBStaticVariable.useGyroscope && Input.acceleration.x < -BBStaticVariable.turnAtValue)){
				turn=-1;
			}else if(Input.GetKey(KeyCode.RightArrow) || (BBStaticVariable.useGyroscope && Input.acceleration.x > BBStaticVariable.turnAtValue)){
				turn=1;
			}
			transform.Rotate(0,turn*BBStaticVariable.turnSpeedValue*Time.deltaTime,0);
		}

		if(Input.GetKeyDown(KeyCode.Space) && !isJumping){
			setHorseState((int)horseState,true);
			Invoke("endJump",jumpTime);
		}

		transform.position=transform.position+transform.forward*(gaitSpeed[(int)horseState]*Time.deltaTime);
	}

	void endJump(){
		setHorseState((int)horseState,false);
	}

	public void setHorseState(int state,bool jumping){

		horseState=(BBRecordingSystem.HorseState)state;
		isJumping=jumping;

		string ani=BBStaticVariable.ani_IDLE_FERMO;
		int sound=0;
		if(horseState==BBRecordingSystem.HorseState.gallop || horseState==BBRecordingSystem.HorseState.trotto){
			ani=BBStaticVariable.ani_GALLOP;
			sound=2;
		}else if(horseState==BBRecordingSystem.HorseState.walk || horseState==BBRecordingSystem.HorseState.walkBack){
			ani=BBStaticVariable.ani_WALK;
			sound=1;
		}

		GetComponent<Animation>().Play(ani);
		GetComponent<BBsoundController>().horseState = jumping ? 3 : sound;
	}

	void RaceStartedFor2D(bool started){
		canMove=started;
		if(started){
			setHorseState((int)BBRecordingSystem.HorseState.gallop,false);
		}
	}

	/// <summary>
	/// A replay drives the transform, so the rider's control is off while it plays.
	/// </summary>
	public void configureForReply(bool isReply){
		canMove=!isReply;
	}

	public void stopPlayingRecorded(){
		setHorseState((int)BBRecordingSystem.HorseState.idle,false);
	}
}
