/*
 * Polls a chat server for the newest message, shows it in a single label, and lets the player open
 * a panel of recent messages and post new ones. When isForTournamentBlogView is false, Start
 * fetches one message at once and then every 15 seconds. The two gotRequest methods show and hide
 * the panel and keep BBStaticVariable.isChating matching its visibility. gotBlogInsert adds the
 * saved nickname and posts through _gotBlogInsert and putMessages. Each request is a WWW POST form
 * run as a coroutine, and the two read coroutines stop without touching labels when the request
 * reports an error.
 */
using UnityEngine;
using System.Collections;

// This class contains the setting for Chat message boxes (like blog)

public class BBGetBlogMessage : MonoBehaviour {
	public UILabel LabelBlogMessages_5;
    public UILabel LabelSingleMessage;
    public UISprite SpriteSingleMessageView;
	public GameObject LabelBlogMessages_5_go;

	public bool isForTournamentBlogView =false;
	public string URLGetBlogMessage = "http://www.chatserver.example/showjumpingtwo/get_blog_message.php";
	public string URLInsertMessage = "http://www.chatserver.example/showjumpingtwo/insert_message.php";

	public string URLGetBlogMessageForTorneo = "http://www.chatserver.example/showjumpingtwo/get_blog_message.php";
	public string URLInsertMessageForTorneo = "http://www.chatserver.example/showjumpingtwo/insert_message.php";

    void checkForNewMessage()
    {
        if(isForTournamentBlogView==false)
            StartCoroutine(getSingleMessages(1));
    }
	// Use this for initialization
	void Start () {
        if (isForTournamentBlogView == false)
        {
            // Looks the sprite up by scene object name, replacing any value set in the inspector,
            // so an object with that exact name must exist.
            SpriteSingleMessageView = GameObject.Find("SpriteSingleMessageView").GetComponent<UISprite>();
            // First repeat runs after 15 seconds, so the direct call below covers the initial
            // load.
            InvokeRepeating("checkForNewMessage", 15, 15);
            StartCoroutine(getSingleMessages(1));
        }
	}
	
	// Update is called once per frame
	void Update () {		
	}
    IEnumerator getSingleMessages(int recordNumber)
    {
        string messagesValue;
        string _url = URLGetBlogMessage;
        WWWForm form = new WWWForm();
        
        form.AddField("mytable", "message_blog");
        form.AddField("limit", recordNumber.ToString());

        WWW www = new WWW(_url, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            yield break; 
        }

        messagesValue = www.text;

        if (!string.IsNullOrEmpty(messagesValue))
        {
            // Cuts the last two characters from the response before display; a one-character
            // response is shown as is.
            if (messagesValue.Length >= 2)
                messagesValue = messagesValue.Remove(messagesValue.Length - 2);
            LabelSingleMessage.text = messagesValue;
            // Flips the sprite between white and red on each non-empty reply as a visual cue; any
            // colour other than white becomes white.
            if (SpriteSingleMessageView.color == Color.white)
                SpriteSingleMessageView.color = Color.red;
            else
                SpriteSingleMessageView.color = Color.white;
        }
    }
    IEnumerator putMessages(string message)
    {
        string messagesValue;
        string _url = URLInsertMessage;
        WWWForm form = new WWWForm();
    
        form.AddField("message", message);
        WWW www = new WWW(_url, form);

        yield return www;

        messagesValue = www.text;
        Debug.Log("putMessages ************ " +messagesValue.ToString());
        
    }
    IEnumerator getMessages(int recordNumber)
    {
        string messagesValue;
        string _url = URLGetBlogMessage;
        WWWForm form = new WWWForm();
         form.AddField("mytable", "message_blog");
        form.AddField("limit", recordNumber.ToString());
        WWW www = new WWW(_url, form);

        yield return www;
        

        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
            
        }


        messagesValue = www.text;
        Debug.Log("getMessages ************ " +messagesValue.ToString());
        LabelBlogMessages_5.text = messagesValue;
    }

	void gotRequestForShowAllMessages()
	{
		if(isForTournamentBlogView==false)
		{
			if(LabelBlogMessages_5_go.activeSelf==true){
				BBStaticVariable.isChating =false;
				LabelBlogMessages_5_go.SetActive(false);
			}else 
			{
				BBStaticVariable.isChating=true;
				LabelBlogMessages_5_go.SetActive(true);
				StartCoroutine(getMessages(5));
			}
		}
		else
		{
		}
	}

	void gotRequestForShowAllMessagesCLOSE()
	{
		if(isForTournamentBlogView==false)
		{
			LabelBlogMessages_5.text = string.Empty;
			BBStaticVariable.isChating =false;
			LabelBlogMessages_5_go.SetActive(false);
		}
		else
		{
		
		}
	}

	public void gotBlogInsert(string val)
	{
        // Input under two characters closes the panel without sending anything.
        if (val.Length <2)
        {
            BBStaticVariable.isChating=false;
            LabelBlogMessages_5_go.SetActive(false);
        }
        else
        {
            string _val = PlayerPrefs.GetString("PlayerNickName") + " : "+val;
            StartCoroutine(_gotBlogInsert(_val));
            LabelBlogMessages_5_go.SetActive(false);
        }
	}

	public  IEnumerator _gotBlogInsert(string val)
	{
		// Clears the chat flag before the post finishes, then hides the panel only if it is still
		// shown.
		BBStaticVariable.isChating=false;

		yield return StartCoroutine(putMessages(val));
		if(LabelBlogMessages_5_go.activeSelf==true)
		{
			LabelBlogMessages_5_go.SetActive(false);
		}
	}
}
