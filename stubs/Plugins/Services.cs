// Stand-ins for the ad network (myhezap) and Google Analytics, which log what they were asked,
// and for the skid-mark mesh component, which keeps the latest marks in a ring and draws nothing.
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
	/// <summary>Marks added so far; the ring keeps the latest maxMarks of them.</summary>
	public int markCount;
	Vector3[] points, normals;
	float[] intensities;
	int[] continues;

	/// <summary>Adds a mark that continues the mark at lastIndex (-1 starts a new strip) and
	/// returns the new mark's index.</summary>
	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		if (points == null) {
			points = new Vector3[maxMarks];
			normals = new Vector3[maxMarks];
			intensities = new float[maxMarks];
			continues = new int[maxMarks];
		}
		int index = markCount++ % maxMarks;
		points [index] = pos;
		normals [index] = normal;
		intensities [index] = Mathf.Clamp01 (intensity);
		continues [index] = lastIndex;
		return index;
	}
}
