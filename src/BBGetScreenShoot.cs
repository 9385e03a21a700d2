using UnityEngine;

public class BBGetScreenShoot : MonoBehaviour {
	int progr;
	string levelName="level_1";

	public string suffix = string.Empty; // test or beta or release  show in BBGlobalNetwork.live_url

	// Use this for initialization
	void Start () {
		progr = 0;
		levelName = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.J))
		{
			Application.CaptureScreenshot("_Screenshot_" + Screen.width + "_" + Screen.height + "_"+suffix+"_" + levelName + "_" + progr + ".png");
			// The counter restarts at zero on each Start, so a later session on the same level and
			// screen size reuses earlier file names.
			progr++;
		}
	}
}
