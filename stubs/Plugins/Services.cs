// Stand-ins for the ad network (myhezap) and Google Analytics, which log what they were asked,
// and for the skid-mark mesh component, which counts the marks and draws nothing.
using UnityEngine;

public class myhezap : MonoBehaviour
{
	public static myhezap instance;

	void Awake ()
	{
		if (instance && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}
	public void BannerShow () { Debug.Log ("Ads: banner shown"); }
	public void HideBanner () { Debug.Log ("Ads: banner hidden"); }
	public void ShowInterstitial () { Debug.Log ("Ads: interstitial shown"); }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession () { Debug.Log ("Analytics: session started"); }
}

public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 256;
	/// <summary>Marks added so far; their indexes go round a ring of maxMarks.</summary>
	public int markCount;

	/// <summary>Adds a mark that continues the mark at lastIndex (-1 starts a new strip) and
	/// returns the new mark's index. Nothing is drawn, so the mark itself is not kept.</summary>
	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		return markCount++ % maxMarks;
	}
}
