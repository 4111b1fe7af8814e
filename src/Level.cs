/*
 * Builds the road ahead of the car one piece at a time and tints the scene. In endless mode
 * (ModeSelect 1), pieces are picked at random and a colour gem appears every third piece.
 * Otherwise, the saved level number picks a fixed list of pieces laid in order, and a completion
 * percentage rises as the car moves on. Each piece is named after totalRoadsCounter and joined to
 * the previous piece's end point through Loft. currentCarColliderIndex is set from outside and
 * decides how far ahead Update builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {

	public GameObject colorChangerGem;
	public GameObject[] loftPrefabOptions;
	public GameObject prevLoftStartPoint;

	/// <summary>
	/// Counts the pieces made. Each new piece takes the new value as its name, so the names follow
	/// the "0" given to FirstLoft.
	/// </summary>
	int totalRoadsCounter;
	public int currentCarColliderIndex;
	/// <summary>
	/// The name of the last piece removed. It goes up by one for each piece made from the eighth
	/// on.
	/// </summary>
	public int destroyCarColliderIndex;

	[Header("Levels")]
	public GameObject[] levelcount;
	public GameObject[] levelcount1;
	public GameObject[] levelcount2;
	public GameObject[] levelcount3;
	public GameObject[] levelcount4;
	public GameObject[] levelcount5;
	public GameObject[] levelcount6;
	public GameObject[] levelcount7;
	public GameObject[] levelcount8;
	public GameObject[] levelcount9;
	public GameObject[] levelcount10;
	public GameObject[] levelcount11;
	public GameObject[] levelcount12;
	public GameObject[] levelcount13;
	public GameObject[] levelcount14;
	public GameObject[] levelcount15;
	public GameObject[] levelcount16;
	public GameObject[] levelcount17;
	public GameObject[] levelcount18;
	public GameObject[] levelcount19;
	public GameObject[] levelcount20;
	public GameObject[] levelcount21;
	public GameObject[] levelcount22;

	[Header("skyboxandmaterial as per level")]
	public Material[] skyboxmat;
	public Material[] levelmat;
	public GameObject[] AllPrefab;
	public GameObject[] AllPrefabinfinite;
	/// <summary>
	/// The road index at which the level percentage next rises. It starts at 1.
	/// </summary>
	int RoadIndex=1;
	int mode;
	int level;
	/// <summary>
	/// The next position in levelcount to place. Level mode lays the list in order, not at random.
	/// </summary>
	int ranlevel;
	/// <summary>
	/// Counts calls to CreateLoftObjectLevel, including calls that place nothing.
	/// </summary>
	int LevelIndex;
	int increment;

	[Header("Coins Decalration")]
	public GameObject[] coin;
	public GameObject[] coinlevelprefab;
	public GameObject[] Allcoin;
	public Material[] Coinmat;
	/// <summary>
	/// Set in Start; Gem reaches this object through it.
	/// </summary>
	public static Level instance;
	public UIManager uimanagerObject;

	/// <summary>
	/// The percentage added for each road passed in level mode.
	/// </summary>
	float plusPer;
	public float dispPercentage;
	Material gemMaterial;
	/// <summary>
	/// True when a gem may be spawned. CreateLoftObject clears it after spawning one, and Gem sets
	/// it again when the player hits that gem, so a new gem comes only after the last one is hit.
	/// </summary>
	public bool gemonoff = true;
	int gemColor;
	/// <summary>
	/// Starts at 0, so a first draw of 0 is moved to 1.
	/// </summary>
	int lastGemColor;
	public void ColorChangeFirst ()
	{
		// One random index tints the pieces, coins, end coins and skybox together, so Coinmat and
		// skyboxmat need at least as many entries as levelmat.
		int col = UnityEngine.Random.Range (0, levelmat.Length);
		for (int l = 0; l < AllPrefabinfinite.Length; l++) {			
			AllPrefabinfinite [l].GetComponent<Renderer> ().material = levelmat [col];
		}

		GameObject[] EndCoin = GameObject.FindGameObjectsWithTag ("coinend");
		foreach (GameObject endcoin in EndCoin)
		{
			endcoin.GetComponent<Renderer> ().material = Coinmat [col];
		}
		for (int i = 0; i < Allcoin.Length; i++) {
			// Each coin must have Amethyst1 to Amethyst3, each with Mesh/Amethyst below it. A
			// missing child throws here.
			Allcoin [i].transform.FindChild ("Amethyst1").FindChild ("Mesh").FindChild ("Amethyst").GetComponent<Renderer> ().material = Coinmat [col];
			Allcoin [i].transform.FindChild ("Amethyst2").FindChild ("Mesh").FindChild ("Amethyst").GetComponent<Renderer> ().material = Coinmat [col];
			Allcoin [i].transform.FindChild ("Amethyst3").FindChild ("Mesh").FindChild ("Amethyst").GetComponent<Renderer> ().material = Coinmat [col];

		}
		GameObject[] AllpreFab = GameObject.FindGameObjectsWithTag ("road");
		foreach (GameObject startpoint in AllpreFab)
		{
			startpoint.GetComponent<Renderer> ().material = levelmat [col];	
		}

		RenderSettings.skybox = skyboxmat [col];
	}
	/// <summary>
	/// This applies the colour picked by the last SpawnColorChanger, held in gemMaterial and gemColor.
	/// </summary>
	public void colorchangeendless()
	{		
		// Roads get gemMaterial, while coins and the skybox are indexed by gemColor. Both come
		// from the same SpawnColorChanger call.
		for (int l = 0; l < AllPrefabinfinite.Length; l++) {
			AllPrefabinfinite [l].GetComponent<Renderer> ().material = gemMaterial;	
		}
		for (int i = 0; i < Allcoin.Length; i++) {
			Allcoin [i].transform.FindChild ("Amethyst1").FindChild ("Mesh").FindChild ("Amethyst").GetComponent<Renderer> ().material = Coinmat [gemColor];
			Allcoin [i].transform.FindChild ("Amethyst2").FindChild ("Mesh").FindChild ("Amethyst").GetComponent<Renderer> ().material = Coinmat [gemColor];
			Allcoin [i].transform.FindChild ("Amethyst3").FindChild ("Mesh").FindChild ("Amethyst").GetComponent<Renderer> ().material = Coinmat [gemColor];
		}
				
			
		GameObject[] Allendcoin = GameObject.FindGameObjectsWithTag ("coinend");
		foreach (GameObject endcoin in Allendcoin)
		{
			endcoin.GetComponent<Renderer> ().material = Coinmat[gemColor];
		}

		GameObject[] AllpreFab = GameObject.FindGameObjectsWithTag ("road");
		foreach (GameObject startpoint in AllpreFab)
		{
			startpoint.GetComponent<Renderer> ().material = gemMaterial;
		}

		RenderSettings.skybox = skyboxmat [gemColor];
	}
	void HideCollectedCoins()
	{
		// Coins are indexed in the order the tag search returns them. The first N are hidden,
		// where N is the saved coinlevel count for this level. With coinlevel3 = 2, coin[0] and
		// coin[1] are hidden and the rest are shown.
		coin = GameObject.FindGameObjectsWithTag ("coin");
		for (int i = 0; i < coin.Length; i++) {
			if (i <= PlayerPrefs.GetInt ("coinlevel" + level) - 1) {
				coin [i].SetActive (false);
			} else {
				coin [i].SetActive (true);
			}
		}
	}
	void Start ()
	{
		// Set first so a Gem can reach Level.instance.
		instance = this;
		// The invoke fires after Start ends, so level is set by then and coins from the prefab
		// that LevelSelection instantiates are included.
		Invoke ("HideCollectedCoins", 0.1F);
		mode = PlayerPrefs.GetInt ("ModeSelect");
		level = PlayerPrefs.GetInt ("LevelNo");

		prevLoftStartPoint = GameObject.Find ("FirstLoft");
		// Renamed "0" so the new pieces, named 1, 2, 3 and so on, continue its numbering.
		// ConnectWithLoft also copies this name onto the detached end point.
		prevLoftStartPoint.name = "0";
		prevLoftStartPoint.GetComponentInChildren<Loft> ().StartMe ();
		if (mode == 1) {
			ColorChangeFirst ();


			// Two pieces are built up front; Update adds the rest as the car moves.
			for (int i = 0; i < 2; i++) {				
					CreateLoftObject ();
			}
		} else {
			MyLevel ();
			LevelSelection ();
			// Integer division, worked out after MyLevel picks the list. With 8 pieces each road
			// adds 12; with 3 it adds 33. An empty levelcount divides by zero.
			plusPer = 100 / levelcount.Length;
			for (int i = 0; i < 2; i++) {
					CreateLoftObjectLevel ();
			}
		}
	}
	/// <summary>
	/// Copies levelcount1 to levelcount22 into levelcount by the saved level number. Any other
	/// number leaves levelcount as it was set in the Inspector.
	/// </summary>
	void MyLevel()
	{
		if (level == 1) {
			levelcount = new GameObject[levelcount1.Length];
			for (int i=0; i<levelcount1.Length; i++) {
				levelcount [i] = levelcount1 [i];
			}
		} else if (level == 2) {
			levelcount = new GameObject[levelcount2.Length];
			for (int i=0; i<levelcount2.Length; i++) {
				levelcount [i] = levelcount2 [i];
			}
		} else if (level == 3) {
			levelcount = new GameObject[levelcount3.Length];
			for (int i=0; i<levelcount3.Length; i++) {
				levelcount [i] = levelcount3 [i];
			}
		} else if (level == 4) {
			levelcount = new GameObject[levelcount4.Length];
			for (int i=0; i<levelcount4.Length; i++) {
				levelcount [i] = levelcount4 [i];
			}
		} else if (level == 5) {
			levelcount = new GameObject[levelcount5.Length];
			for (int i=0; i<levelcount5.Length; i++) {
				levelcount [i] = levelcount5 [i];
			}
		} else if (level == 6) {
			levelcount = new GameObject[levelcount6.Length];
			for (int i=0; i<levelcount6.Length; i++) {
				levelcount [i] = levelcount6 [i];
			}
		} else if (level == 7) {
			levelcount = new GameObject[levelcount7.Length];
			for (int i=0; i<levelcount7.Length; i++) {
				levelcount [i] = levelcount7 [i];
			}
		} else if (level == 8) {
			levelcount = new GameObject[levelcount8.Length];
			for (int i=0; i<levelcount8.Length; i++) {
				levelcount [i] = levelcount8 [i];
			}
		} else if (level == 9) {
			levelcount = new GameObject[levelcount9.Length];
			for (int i=0; i<levelcount9.Length; i++) {
				levelcount [i] = levelcount9 [i];
			}
		} else if (level == 10) {
			levelcount = new GameObject[levelcount10.Length];
			for (int i=0; i<levelcount10.Length; i++) {
				levelcount [i] = levelcount10 [i];
			}
		} else if (level == 11) {
			levelcount = new GameObject[levelcount11.Length];
			for (int i=0; i<levelcount11.Length; i++) {
				levelcount [i] = levelcount11 [i];
			}
		} else if (level == 12) {
			levelcount = new GameObject[levelcount12.Length];
			for (int i=0; i<levelcount12.Length; i++) {
				levelcount [i] = levelcount12 [i];
			}
		} else if (level == 13) {
			levelcount = new GameObject[levelcount13.Length];
			for (int i=0; i<levelcount13.Length; i++) {
				levelcount [i] = levelcount13 [i];
			}
		} else if (level == 14) {
			levelcount = new GameObject[levelcount14.Length];
			for (int i=0; i<levelcount14.Length; i++) {
				levelcount [i] = levelcount14 [i];
			}
		} else if (level == 15) {
			levelcount = new GameObject[levelcount15.Length];
			for (int i=0; i<levelcount15.Length; i++) {
				levelcount [i] = levelcount15 [i];
			}
		} else if (level == 16) {
			levelcount = new GameObject[levelcount16.Length];
			for (int i=0; i<levelcount16.Length; i++) {
				levelcount [i] = levelcount16 [i];
			}
		} else if (level == 17) {
			levelcount = new GameObject[levelcount17.Length];
			for (int i=0; i<levelcount17.Length; i++) {
				levelcount [i] = levelcount17 [i];
			}
		} else if (level == 18) {
			levelcount = new GameObject[levelcount18.Length];
			for (int i=0; i<levelcount18.Length; i++) {
				levelcount [i] = levelcount18 [i];
			}
		} else if (level == 19) {
			levelcount = new GameObject[levelcount19.Length];
			for (int i=0; i<levelcount19.Length; i++) {
				levelcount [i] = levelcount19 [i];
			}
		} else if (level == 20) {
			levelcount = new GameObject[levelcount20.Length];
			for (int i=0; i<levelcount20.Length; i++) {
				levelcount [i] = levelcount20 [i];
			}
		} else if (level == 21) {
			levelcount = new GameObject[levelcount21.Length];
			for (int i=0; i<levelcount21.Length; i++) {
				levelcount [i] = levelcount21 [i];
			}
		} else if (level == 22) {
			levelcount = new GameObject[levelcount22.Length];
			for (int i=0; i<levelcount22.Length; i++) {
				levelcount [i] = levelcount22 [i];
			}
		} else {
			return;
		}

	}
	void CreateLoftObject()
	{
		int idx = UnityEngine.Random.Range (0, loftPrefabOptions.Length);
		Loft l = prevLoftStartPoint.GetComponentInChildren<Loft> ();
		// A repeat of the previous piece's prefab is redrawn only once, so the second draw can
		// still match.
		if (l.prefabID == idx) {
			idx = UnityEngine.Random.Range (0, loftPrefabOptions.Length);
		}
		GameObject g = Instantiate (loftPrefabOptions [idx]);
		g.GetComponentInChildren<Loft> ().StartMe ();
		totalRoadsCounter++;

		g.name = totalRoadsCounter.ToString ();
		g.GetComponentInChildren<Loft> ().prefabID = idx;
			g.GetComponentInChildren<Loft> ().ConnectWithLoft (prevLoftStartPoint);

		if (gemonoff == true) {
			// Every third piece (3, 6, 9 and so on) gets a gem, but only if no gem is waiting.
			if (totalRoadsCounter % 3 == 0) {
				SpawnColorChanger (g.transform);
				gemonoff = false;
			}
		}
		// Advanced only after joining, since ConnectWithLoft needs the previous piece.
		prevLoftStartPoint = g;
		// From the eighth piece on, each new piece removes an old one by name. With
		// destroyCarColliderIndex starting at 0, building piece 8 removes "1" and piece 9 removes
		// "2".
		if (totalRoadsCounter >= 8) 
		{
			destroyCarColliderIndex += 1;
			Destroy (GameObject.Find (destroyCarColliderIndex.ToString ()));
		}

	}
	void CreateLoftObjectLevel()
	{
		LevelIndex++;
		// LevelIndex rises before this check and ranlevel rises after placing, so on call k
		// ranlevel is k−1. With 5 pieces, calls 1 to 5 place pieces 0 to 4, and later calls do
		// nothing.
		if (LevelIndex <= levelcount.Length) {
			GameObject g = Instantiate (levelcount [ranlevel]);
			g.GetComponentInChildren<Loft> ().StartMe ();
			totalRoadsCounter++;
			g.name = totalRoadsCounter.ToString ();
			// Here prefabID holds the list position, not a loftPrefabOptions index.
			g.GetComponentInChildren<Loft> ().prefabID = ranlevel;
			g.GetComponentInChildren<Loft> ().ConnectWithLoft (prevLoftStartPoint);

			prevLoftStartPoint = g;
			if (totalRoadsCounter >= 8) {
				destroyCarColliderIndex += 1;
				Destroy (GameObject.Find (destroyCarColliderIndex.ToString ()));
			}
			ranlevel++;
		}
	}

	void OnBackPressed(AndroidDialogResult result)
	{
		switch (result)
		{
		// Only YES quits; NO just closes the dialog.
		case AndroidDialogResult.YES:
			Application.Quit ();
			break;
		case AndroidDialogResult.NO:
			break;
		}
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			// A new dialog is made on every release of Escape.
			AndroidDialog dialog = AndroidDialog.Create ("Quit App", "Are you sure you want to quit CrazyRoad! ?", "Yes", "No");
			dialog.ActionComplete += OnBackPressed;
		}
		if (mode == 1) {
			// Endless mode keeps five pieces beyond the car. With the car on piece 3 and 7 built,
			// 8 > 7 adds piece 8.
			if (currentCarColliderIndex + 5 > totalRoadsCounter) {
				CreateLoftObject ();
			}
		} else {
			// RoadIndex goes up by one each time the car reaches it, so the percentage rises once
			// for each new road reached.
			if (currentCarColliderIndex == RoadIndex) {
				displayPercentage ();
			}
			// Level mode builds three pieces ahead instead of five.
			if (currentCarColliderIndex + 3 > totalRoadsCounter) {				
				CreateLoftObjectLevel ();
			}
		}
	}
	void displayPercentage()
	{
		RoadIndex++;
		dispPercentage = dispPercentage + plusPer;
		uimanagerObject.perLevelComp.text = dispPercentage.ToString () + "%";
	}

	public void SpawnColorChanger(Transform trans)
	{		
		gemColor = UnityEngine.Random.Range (0, levelmat.Length);
		// A colour equal to the last one moves up one step, wrapping to 0. With 4 materials and
		// last 3, a draw of 3 becomes 0, so each gem differs from the one before.
		if (lastGemColor == gemColor) {
			if (gemColor == levelmat.Length - 1) {
				gemColor = 0;
			} else {
				gemColor++;
			}
		} 
		lastGemColor = gemColor;
		colorChangerGem.GetComponentInChildren<Renderer> ().material = levelmat [gemColor];
		// gemMaterial is taken from the gem prefab after it is tinted, so colorchangeendless later
		// uses this colour.
		gemMaterial = colorChangerGem.GetComponentInChildren<Renderer> ().sharedMaterial;

		// The gem appears 8 units above the piece's origin, with the piece's rotation.
		Instantiate (colorChangerGem, new Vector3 (trans.position.x, trans.position.y + 8, trans.position.z), trans.rotation);
	}
	void LevelSelection()
	{
		// level counts from 1 here, so LevelNo must be between 1 and the length of coinlevelprefab
		// and levelmat.
		Instantiate (coinlevelprefab[level-1]);
		GameObject g1 = GameObject.FindGameObjectWithTag("level");

		for (int j = 0; j < skyboxmat.Length; j++) {
			RenderSettings.skybox = skyboxmat [level-1];
		}
		for (int i = 0; i < AllPrefab.Length; i++) {
			AllPrefab [i].GetComponent<Renderer> ().material = levelmat [level-1];
			}
	}
}
