using UnityEngine;

public class ChangeLevelColor : MonoBehaviour {
	public GameObject camera;
	bool changingColor = false;
	public Color targetRoadColor, targetCameraColor;
	int mode = 0;
	public Car car;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}


	public void ChangeColor(Color cameraColor, Color roadColor, int Option)
	{
		changingColor = true;
		targetCameraColor = cameraColor;
		targetRoadColor = roadColor;
		// Mode is never set here, so it stays 0 and the car colour is left alone.
		if (mode == 1) {
			car.ChangeCarColor(Option);
		}
	}
}
