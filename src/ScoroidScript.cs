/*
 * Fetches the first Scoreoid game notification over HTTP and acts on it by showing an Android
 * alert, opening a link, or both. GetNotification posts the form and starts a coroutine that waits
 * for the reply. On success, ResponseReceived parses the JSON and splits the content at its first
 * '#' into message text and a URL. A title containing "nopopup" only opens the URL.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;
using Prime31;
using SelterexGames.Framework.Common;

public class ScoroidScript : SGFBehaviour {
	
	/// <summary>
	/// Holds the most recently started instance and stays null until OnStart runs.
	/// </summary>
	public static ScoroidScript instance = null;
	
	bool neverShowPopUp = false;
	
	string title = string.Empty;
	string message = string.Empty;
	string url = string.Empty;
	
	protected override void OnStart ()
	{
		base.OnStart();
		instance = this;
	}
	
	public void GetNotification()
	{
		string url = "https://api.scoreoid.com/v1/getNotification";
		
		WWWForm form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id","YOUR_SCOREOID_GAME_ID");
		form.AddField("response","JSON");
	
		WWW request = new WWW(url,form);
		// The WWW request is sent when it is constructed, and the coroutine only waits for it.
		StartCoroutine(WaitForRequest(request));
	}
	
	private IEnumerator WaitForRequest(WWW www)
	{
	    yield return www;
	
	    // check for errors
	    if (www.error == null)
	    {
	        Debug.Log("WWW Ok!: " + www.text);
			ResponseReceived(www);
	    }
		else
		{
	        Debug.Log("WWW Error: "+ www.error);
	    }
	}
	
	private void ResponseReceived(WWW www)
	{
		var getNotification_result = JSON.Parse(www.text);
		
		title = getNotification_result["notifications"]["game_notification"][0]["GameNotification"]["title"].ToString();
		string notifictionMessage = getNotification_result["notifications"]["game_notification"][0]["GameNotification"]["content"].ToString();
		// A value of -1 means the content carries no URL part.
		int index = notifictionMessage.IndexOf('#');
		
		// An empty title ends handling, so nothing is shown or opened.
		if(title == string.Empty)
			return;
		
		if(title.Contains ("nopopup") )
		{
			//no notification popup, but there are some instructions on what to do nextr
			if(index != -1)
			{
				url = notifictionMessage.Substring( notifictionMessage.IndexOf('#') + 1 );
				url = url.Substring(0, url.Length - 1);
				print(url);
			
				Application.OpenURL(url);	
			}
		}
		else if(index == -1)
		{
			message = notifictionMessage;
			print(message);
			
			if(!neverShowPopUp)
			{
				EtceteraAndroid.showAlert (title, message, "Close");
			}
		
		}
		else //alert and some instructions on what to do next
		{
			// Content A#bcd gives the message A and the URL bc, because the text after '#' loses
			// its last character.
			message = notifictionMessage.Substring( 0, notifictionMessage.IndexOf('#'));
			url = notifictionMessage.Substring( notifictionMessage.IndexOf('#') + 1 );
			url = url.Substring(0, url.Length - 1);
			
			print(message);
			print(url);
			
			if(!neverShowPopUp)
			{
				EtceteraAndroid.showAlert (title, message, "Close");
			}
			Application.OpenURL(url);
		}
		
	}
}
