/*
 * Plays the horse sound that matches horseState every frame. States 0 to 3 select the idle, walk,
 * gallop or jump clip on this object's AudioSource.
 */
using UnityEngine;

public class BBsoundController : MonoBehaviour
{
	
	public int horseState;
	public AudioClip ClipFermo;
	public AudioClip ClipWalk;
	public AudioClip ClipGallop;
public AudioClip ClipJump;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		soundController ();
	}
	
	void soundController ()
	{
		// The clip is reassigned on each call, but Play runs only when the source is not already
		// playing. A horseState outside 0 to 3 changes nothing.
		if (horseState == 0) {
			GetComponent<AudioSource>().clip = ClipFermo;
			if (GetComponent<AudioSource>().isPlaying) {
				return;	
			} else {
				GetComponent<AudioSource>().Play ();
			}
		} else if (horseState == 1) {
			GetComponent<AudioSource>().clip = ClipWalk;
			if (GetComponent<AudioSource>().isPlaying) {
				return;	
			} else {
				GetComponent<AudioSource>().Play ();
			}
		} else if (horseState == 2) {
			GetComponent<AudioSource>().clip = ClipGallop;
			if (GetComponent<AudioSource>().isPlaying) {
				return;	
			} else {
				GetComponent<AudioSource>().Play ();
			}
		} else if (horseState == 3) {
			GetComponent<AudioSource>().clip = ClipJump;
			if (GetComponent<AudioSource>().isPlaying) {
				return;	
			} else {
				GetComponent<AudioSource>().Play ();
			}
		}
	}
	
}
