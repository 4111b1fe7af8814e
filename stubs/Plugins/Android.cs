// Stand-ins for the Android native plug-in (dialogs, messages, Google Play sign-in) and for
// Google Play billing, which answers unpaid. Not rebuilt: each logs what it was asked, and a
// dialog waits for the host or a test to answer it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog
{
	/// <summary>Not the plug-in: the dialogs shown and not yet answered.</summary>
	public static readonly List<AndroidDialog> Open = new List<AndroidDialog> ();
	public string title, message;
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create (string title, string message, string yes, string no)
	{
		Debug.Log ("Dialog: " + title + ": " + message + " [" + yes + "/" + no + "]");
		var dialog = new AndroidDialog { title = title, message = message };
		Open.Add (dialog);
		return dialog;
	}

	/// <summary>Not the plug-in: the player's answer.</summary>
	public void Answer (AndroidDialogResult result)
	{
		Open.Remove (this);
		if (ActionComplete != null) ActionComplete (result);
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create (string title, string message)
	{
		Debug.Log ("Message: " + title + ": " + message);
		return new AndroidMessage ();
	}
}

namespace SA.Common.Pattern
{
	public static class Singleton<T> where T : new()
	{
		static T instance;
		public static T Instance { get { return instance == null ? instance = new T () : instance; } }
	}
}

public class GooglePlayConnection
{
	public void Connect () { Debug.Log ("Google Play: connect"); }
}

public class GooglePlayManager
{
	public void ShowAchievementsUI () { Debug.Log ("Google Play: achievements shown"); }
}

public static class GameBillingManagerExample
{
	public static void init () { Debug.Log ("Billing: init"); }
	public static void purchase (string SKU) { Debug.Log ("Billing: purchase " + SKU + ": not paid"); }
}

public static class GPaymnetManagerExample
{
	public static bool isInited;
	public static void init ()
	{
		isInited = true;
		Debug.Log ("Payment manager: init");
	}
	public static void consume (string SKU) { Debug.Log ("Payment manager: consume " + SKU); }
}

public class AndroidInAppPurchaseManager
{
	public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager ();
	public readonly AndroidInventory Inventory = new AndroidInventory ();
}

public class AndroidInventory
{
	/// <summary>Unpaid: no product is owned.</summary>
	public bool IsProductPurchased (string SKU) { return false; }
}
