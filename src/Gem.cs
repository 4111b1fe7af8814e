using UnityEngine;

public class Gem : MonoBehaviour {
	ChangeLevelColor level;

	private int gemID;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		this.transform.Rotate (0, 0, 100 * Time.deltaTime);
	}

	void OnCollisionEnter(Collision collision)
	{
		// Hitting the gem recolours the scene and lets another gem be spawned later on.
		if (collision.collider.tag == "Player") {
			
			Level.instance.colorchangeendless ();
			Level.instance.gemonoff = true;
			// Removal is delayed five seconds, so the gem stays in the world after it is touched.
			Destroy (this.gameObject,5f);
		}

	}
}
