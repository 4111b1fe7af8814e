using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public static UIManager instance;
	// Car writes the endless score here and the text below shows it.
	public static int score;
	public Text perLevelComp;
	public Text scoreText;
	public Text coinText;
	public GameObject handPanel;
	public GameObject gameOverPanel;
	public GameObject levelCompletePanel;

	void Awake ()
	{
		instance = this;
		score = 0;
		// The car stands until the player's first tap on the hand panel.
		Car.AnimPlay = false;
	}

	void Update ()
	{
		scoreText.text = score.ToString ();
		coinText.text = Car.cointake.ToString ();
	}

	public void HandClick ()
	{
		handPanel.SetActive (false);
		Car.AnimPlay = true;
		PlayerPrefs.SetInt ("HandAnimation", 123);
		Car.instance.InvokeStart ();
		Car.instance.StartSpeedofEndless ();
	}

	public void GameOver ()
	{
		gameOverPanel.SetActive (true);
		Car.AnimPlay = false;
		AddRunCoins ();
	}

	public void LevelModeComplete ()
	{
		levelCompletePanel.SetActive (true);
		AddRunCoins ();
		int levelNo = PlayerPrefs.GetInt ("LevelNo");
		// The next level opens only from the highest unlocked one, and there are 22 levels.
		if (levelNo == PlayerPrefs.GetInt ("UnlockLevel") && levelNo < 22) {
			PlayerPrefs.SetInt ("UnlockLevel", levelNo + 1);
		}
	}

	void AddRunCoins ()
	{
		PlayerPrefs.SetInt ("TotalCoin", PlayerPrefs.GetInt ("TotalCoin") + Car.cointake);
	}
}
