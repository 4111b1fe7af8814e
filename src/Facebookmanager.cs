/*
 * Handles two Facebook SDK flows. A link share that is neither cancelled nor failed adds 1000 to
 * the saved TotalCoin, rewrites every coin label and closes the panel. A login, once logged in,
 * waits one second, captures the screen and posts it to the user's photos; Callback keeps the
 * Graph reply as text in lastResponse. Awake must run before LogIn or Share: it starts the SDK, or
 * logs app activation if the SDK is already started.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.IO;

public class Facebookmanager : MonoBehaviour 
{
	public UnityEngine.UI.Text[] MainCoinText1;
	string lastResponse = string.Empty;
	Texture2D lastResponseTexture;
	string ApiQuery = string.Empty;
	public GameObject FBPanel;
	// Use this for initialization
	void Awake ()
	{
		if (!FB.IsInitialized)
		{
			FB.Init(null,null,null);
		}
		else
		{
			FB.ActivateApp();
		}

	}
	public void LogIn()
	{
	FB.LogInWithReadPermissions (null, OnLogIn);
	}

	void OnLogIn(ILoginResult result)
	{
		if(FB.IsLoggedIn)
		{
			// Invoke calls StartImageShare by its name string, so renaming that method breaks this
			// call.
			Invoke ("StartImageShare",1f);
		}
		else
		{
			Debug.Log("Canceled Login");

		}
	}

	public void Share()
	{
		FB.ShareLink(new Uri("https://www.facebook.com/examplegamestudio/videos/1000000000000001/"),"Crazy Road - Drift to survive! Love this game!","Can you drift to survive? Try It Now! Free...", null,OnShare);
	}

	void OnShare(IShareResult result)
	{
		if(result.Cancelled || !string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("ShareLinkError: " + result.Error);
		}
		else
		{
			if(!string.IsNullOrEmpty(result.PostId))
			{
				Debug.Log(result.PostId);
			}
			Debug.Log("Share success");
			PlayerPrefs.SetInt ("TotalCoin", PlayerPrefs.GetInt ("TotalCoin") + 1000);	
			for (int i = 0; i < MainCoinText1.Length; i++) {
				MainCoinText1 [i].text = PlayerPrefs.GetInt ("TotalCoin").ToString ();
			}				
			FBPanel.SetActive (false);
		}
	}

	void StartImageShare()
	{
		StartCoroutine ("ShareImageShot");
	}

	IEnumerator ShareImageShot()
	{
		// ReadPixels needs the finished frame, so the capture waits for the end of the frame.
		yield return new WaitForEndOfFrame ();
		var screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy (screenTexture);
		string destination = Path.Combine (Application.persistentDataPath, "image");  
		// Saves the PNG as "image" under the persistent data path, replacing any earlier capture,
		// and uploads the same bytes.
		File.WriteAllBytes (destination, dataToSave);
		WWWForm wwwForm = new WWWForm(); 
		wwwForm.AddBinaryData("image",dataToSave , "InteractiveConsole.png");
		FB.API("me/photos",HttpMethod.POST,Callback,wwwForm);
	}

	void Callback(IGraphResult result)
	{
		lastResponseTexture = null;
		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!ApiQuery.Contains("/picture"))
		{
			lastResponse = "Success Response:\n" +result;
		}
		else
		{
			lastResponseTexture = result.Texture;
			lastResponse ="Success Response:\n";
		}
	}
}
