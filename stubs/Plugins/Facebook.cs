// Stand-in for the Facebook SDK for Unity (a sign-in service, not rebuilt): Init initialises,
// log-in succeeds, a share succeeds (not cancelled, no error, no post id) unless a test sets the
// next result, and API takes the request and answers without error. Each logs what it did.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T> (T result) where T : IResult;
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);

	public interface IResult
	{
		string Error { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IShareResult : IResult
	{
		bool Cancelled { get; }
		string PostId { get; }
	}
	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	/// <summary>What the stand-in answers; a test may set FB.NextShareResult to one of its own.</summary>
	public class Result : ILoginResult, IShareResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string PostId { get; set; }
		public Texture2D Texture { get; set; }
		public override string ToString () { return Error ?? "{}"; }
	}

	public enum HttpMethod { GET, POST, DELETE }

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		/// <summary>Not the SDK: the answer to the next share, set by a test; a success when null.</summary>
		public static Result NextShareResult;

		internal static void Reset ()
		{
			IsInitialized = IsLoggedIn = false;
			NextShareResult = null;
		}

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			Debug.Log ("FB.Init");
			if (onInitComplete != null) onInitComplete ();
		}
		public static void ActivateApp () { Debug.Log ("FB.ActivateApp"); }

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = true;
			Debug.Log ("FB.LogInWithReadPermissions: logged in");
			callback (new Result ());
		}

		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Result result = NextShareResult ?? new Result ();
			NextShareResult = null;
			Debug.Log ("FB.ShareLink " + contentURL + ": " + (result.Cancelled ? "cancelled" : result.Error ?? "shared"));
			callback (result);
		}

		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
		{
			int bytes = 0;
			if (formData != null)
				foreach (byte[] part in formData.data.Values) bytes += part.Length;
			Debug.Log ("FB.API " + method + " " + query + " (" + bytes + " bytes)");
			callback (new Result ());
		}
	}
}
