using UnityEngine;

/// <summary>
/// The "loading" scene: loads the scene stored in BBStaticVariable.levelToLoad.
/// </summary>
public class BBLoadingController : MonoBehaviour
{
	void Start () {
		Application.LoadLevel(BBStaticVariable.levelToLoad);
	}
}
