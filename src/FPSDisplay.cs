/*
 * Shows a smoothed frame rate. After three seconds, if the rate is under 24, it turns off shadows,
 * cuts the far clip plane to 500 and hides hideobj.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	public UnityEngine.UI.Text FPS;
	int fpscount;

	public GameObject[] hideobj;
	public Light MyDirectional; 
	public Camera Mycam;

	void Start (){
		Invoke ("HideObjects", 3);
	}



	void Update ()
	{
		// Each frame moves the average 10% of the way toward the latest frame time.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		FPS.text =  "FPS: " + fpscount.ToString();
		fpscount = (int)(1.0f / deltaTime);
	}

	void HideObjects()
	{
		if (fpscount < 24) {
			MyDirectional.shadows = LightShadows.None;
			Mycam.farClipPlane = 500;
			for (int i = 0; i < hideobj.Length; i++) {
				hideobj [i].SetActive (false);
			}
		}
	}
}
