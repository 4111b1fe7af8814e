/*
 * Follows the car picked in the menu. Start turns on that car and takes its follow point. Each
 * physics step then eases the camera toward that point and turns it to face the point's parent.
 * The back button removes the music object and loads the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarCam : MonoBehaviour
{
    public Transform carPoint;
    public GameObject[] Selectedcar;
    public Transform[] CamFollowPoint;

    void Awake()
    {
        Application.targetFrameRate = 200;
    }

	void Start ()
    {
        // One saved index picks from both Selectedcar and CamFollowPoint, so the two arrays must
        // list the cars in the same order.
        Selectedcar[PlayerPrefs.GetInt("SelectedCarMain")].SetActive(true);
        carPoint = CamFollowPoint[PlayerPrefs.GetInt("SelectedCarMain")];

        QualitySettings.SetQualityLevel(0);
	}
	
	void FixedUpdate ()
    {
        // In FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s the camera closes 3% of the
        // gap on x and z and 10% on y each step, so height catches up faster.
        float newX = Mathf.Lerp(this.transform.position.x, carPoint.position.x,1.5f * Time.deltaTime );
        float newY = Mathf.Lerp(this.transform.position.y, carPoint.position.y, 5 * Time.deltaTime);
        float newZ = Mathf.Lerp(this.transform.position.z, carPoint.position.z, 1.5f * Time.deltaTime );

        transform.position = new Vector3(newX, newY, newZ);

        var targetRotation = Quaternion.LookRotation(carPoint.parent.position - transform.position);
        float distance = Vector3.Distance(carPoint.parent.position, transform.position);
        distance /= 2.0f;
        // The turn rate grows with distance. At 10 units away, t = 5 × 0.02 = 0.1 per step.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, distance * Time.deltaTime);
    }

	public void BackClick()
	{
		GameObject MusicOne = GameObject.Find("BGSound");
		if(MusicOne)
		{
			GameObject.Destroy(MusicOne);
		}

		SceneManager.LoadScene("Menu");
	}
}
