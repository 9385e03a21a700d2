/*
 * After a two-second wait, loads the texture named by the saved "countryCode" from Resources and
 * puts it on the personal flag, loading "NULL" for the code "XX".
 */
using UnityEngine;
using System.Collections;

public class BBSetPersonalFlag : MonoBehaviour
{
	public MeshRenderer personalFlag;
	
	private IEnumerator Start ()
	{
		yield return new WaitForSeconds(2.0f);
		string getCountryCode=PlayerPrefs.GetString("countryCode");
		UnityEngine.Debug.Log("getCountryCode"+getCountryCode);

			Texture2D tex;
		
		
		if(getCountryCode == "XX"){
			 tex= Resources.Load("NULL") as Texture2D;
			}else{
			 tex= Resources.Load(getCountryCode) as Texture2D;
			}
		
	
		
		personalFlag.material.mainTexture = tex;
	}

	private void Update ()
	{	
	}

}
