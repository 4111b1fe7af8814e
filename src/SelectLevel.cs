/*
 * Runs a level-select screen. Start seeds saved progress in PlayerPrefs on first run, shows the
 * chosen car with its saved colour texture, hides the lock icons of unlocked levels and scrolls
 * the drag image to match progress. It then collects the "path" waypoints of the level the car
 * marker is on and, while UnlockLevel is ahead of CountMove, animates the car along them in the
 * MoveCar coroutine. Level buttons store LevelNo and open a confirm panel, and Go or Continue
 * loads the Game scene. The click handlers rely on SS, which Start looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour
{
    public Image DragImage;
    public GameObject[] lockImageG;
    /// <summary>
    /// Cached copy of the "UnlockLevel" pref, the highest level the player may pick.
    /// </summary>
    int tempUnlockLevel;
    /// <summary>
    /// Cached copy of the "CountMove" pref, the 1-based level where the car marker stands.
    /// </summary>
    int tempCountMove;
    public Transform Levelcar;

    public GameObject[] VisibleCar;
    public Material[] CarMaterial;
    public Texture[] Car1Texture;
    public Texture[] Car2Texture;
    public Texture[] Car3Texture;
    public Texture[] Car4Texture;
    public Texture[] Car5Texture;
    public Texture[] Car6Texture;

    private Vector3 start, des;
    private float fraction;
    public Transform[] AllLevel;
    private Transform[] theArray;
    /// <summary>
    /// Index into path_Objs; MoveCar advances it as each waypoint is reached.
    /// </summary>
    public int currentwayPointID;
    public float speed=0.1f, speedLevel;
    public string pathName;
    public List<Transform> path_Objs = new List<Transform>();
    public float reachDestination = 1f;
    public float rotationSpeed = 5f;
    private Vector3 last_position;
    private Vector3 current_position;


    public GameObject AlertPanel;

    GameObject goSound;
    SoundScript SS;

	void Start ()
    {
        loadingpanel.SetActive(false);
        myhezap.instance.HideBanner();
        Time.timeScale = 1.0f;
        goSound = GameObject.Find("BGSound");
        if (goSound)
        {			
			SS = goSound.GetComponent<SoundScript> ();
        }
        // GetInt returns 0 for a missing key, so these defaults are written once and then skipped
        // because the marker becomes non-zero.
        if (PlayerPrefs.GetInt("CrazyRoad") == 0)
        {
            PlayerPrefs.SetInt("CountMove", 1);
            PlayerPrefs.SetInt("UnlockLevel", 1);
            PlayerPrefs.SetInt("CrazyRoad", 123456);
        }
        setCarAndTexture();

        tempCountMove = PlayerPrefs.GetInt("CountMove");
        tempUnlockLevel = PlayerPrefs.GetInt("UnlockLevel");
        LockDisable();
        findPathRect();
        // Thresholds are checked from highest to lowest. For example, UnlockLevel 15 fails the 20
        // and 17 checks and gets y = -225. Below 7, the scene's own position is kept.
        if (tempUnlockLevel >= 20)
        {
            DragImage.rectTransform.anchoredPosition = new Vector2(DragImage.rectTransform.anchoredPosition.x, -1040);
        }
        else if (tempUnlockLevel >= 17)
        {
            DragImage.rectTransform.anchoredPosition = new Vector2(DragImage.rectTransform.anchoredPosition.x, -1000);
        }
        else if (tempUnlockLevel >= 14)
        {
            DragImage.rectTransform.anchoredPosition = new Vector2(DragImage.rectTransform.anchoredPosition.x, -225);
        }
        else if (tempUnlockLevel >= 7)
        {
            DragImage.rectTransform.anchoredPosition = new Vector2(DragImage.rectTransform.anchoredPosition.x, 545);
        }
    }
    void setCarAndTexture()
    {
        // MainCar picks the car object, its material and one of six texture arrays. The colour key
        // is built from MainCar + 1, so MainCar 2 reads "Car3Color" to index Car3Texture. Only
        // values 0 to 5 assign a texture.
        int MainCar = PlayerPrefs.GetInt("SelectedCarMain");
        VisibleCar[MainCar].SetActive(true);
        if (MainCar == 0)
        {
            CarMaterial[MainCar].mainTexture = Car1Texture[PlayerPrefs.GetInt("Car" + (MainCar + 1) + "Color")];
        }
        else if (MainCar == 1)
        {
            CarMaterial[MainCar].mainTexture = Car2Texture[PlayerPrefs.GetInt("Car" + (MainCar + 1) + "Color")];
        }
        else if (MainCar == 2)
        {
            CarMaterial[MainCar].mainTexture = Car3Texture[PlayerPrefs.GetInt("Car" + (MainCar + 1) + "Color")];
        }
        else if (MainCar == 3)
        {
            CarMaterial[MainCar].mainTexture = Car4Texture[PlayerPrefs.GetInt("Car" + (MainCar + 1) + "Color")];
        }
        else if (MainCar == 4)
        {
            CarMaterial[MainCar].mainTexture = Car5Texture[PlayerPrefs.GetInt("Car" + (MainCar + 1) + "Color")];
        }
        else if (MainCar == 5)
        {
            CarMaterial[MainCar].mainTexture = Car6Texture[PlayerPrefs.GetInt("Car" + (MainCar + 1) + "Color")];
        }
    }
    void findPathRect()
    {

        // CountMove is 1-based, so level 1 uses AllLevel[0]. GetComponentsInChildren walks the
        // hierarchy in order, so the waypoints keep the order in which they are placed under the
        // level.
        theArray = AllLevel[tempCountMove - 1].GetComponentsInChildren<Transform>();
        path_Objs.Clear();
        foreach (Transform path in theArray)
        {
            if (path.name == "path")
            {
                path_Objs.Add(path);
            }
        }

        // If the player has unlocked past the marker's level, the car starts on the first waypoint
        // and CountMove is saved one higher before it drives. For example, UnlockLevel 3 and
        // CountMove 1 animate along AllLevel[0] and leave CountMove at 2, so the next visit starts
        // one level further on.
        if (tempUnlockLevel > tempCountMove)
        {
            Levelcar.eulerAngles = new Vector3(Levelcar.eulerAngles.x, Levelcar.eulerAngles.y, path_Objs[currentwayPointID].eulerAngles.z);
            Levelcar.position = path_Objs[currentwayPointID].position;
            last_position = path_Objs[currentwayPointID].position;
            PlayerPrefs.SetInt("CountMove", tempCountMove + 1);
            StartCoroutine("MoveCar");
        }
        else
        {
            Levelcar.position = path_Objs[currentwayPointID].position;
            Levelcar.eulerAngles = new Vector3(Levelcar.eulerAngles.x, Levelcar.eulerAngles.y, path_Objs[currentwayPointID].eulerAngles.z);
        }
    }

    IEnumerator MoveCar()
    {
        yield return new WaitForSeconds(1f);
        while (true)
        {
            yield return new WaitForSeconds(0.0f);
            // Distance is measured before moving, so the waypoint counts as reached on the frame
            // after the car comes within reachDestination.
            float distance = Vector3.Distance(path_Objs[currentwayPointID].position, Levelcar.position);
            Levelcar.position = Vector3.MoveTowards(Levelcar.position, path_Objs[currentwayPointID].position, Time.deltaTime * speedLevel);
            Quaternion start = Levelcar.rotation;
            Quaternion dest = path_Objs[currentwayPointID].rotation;
            // Lerping by deltaTime * rotationSpeed turns the car gradually towards the waypoint's
            // rotation instead of snapping to it.
            Levelcar.rotation = Quaternion.Lerp(start, dest, Time.deltaTime * rotationSpeed);
            if (distance <= reachDestination)
            {                
                currentwayPointID++;
            }
            // Ends the movement once the index has passed the last waypoint.
            if (currentwayPointID >= path_Objs.Count)
            {
                StopCoroutine("MoveCar");
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // On Android the back button arrives as Escape; the dialog's answer is handled by
            // OnBackPressed.
            AndroidDialog dialog = AndroidDialog.Create("Quit App", "Are you sure you want to quit CrazyRoad! ?", "Yes", "No");
            dialog.ActionComplete += OnBackPressed;
        }
    }
    private void OnBackPressed(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                break;
        }
    }

    public void LockDisable()
    {
        // Lock icons are 0-based, so UnlockLevel n hides the first n icons.
        for (int i = 0; i < tempUnlockLevel; i++)
        {
            lockImageG[i].SetActive(false);
        }
    }

    [Header("Loading")]
    public GameObject loadingpanel;

    public void ContinueClick()
    {
        SS.playClickSound();
        // Continue always targets the highest unlocked level.
        Level_Click_Continue(tempUnlockLevel);
        loadingpanel.SetActive (true);
        SceneManager.LoadScene("Game");
        // The interstitial is shown only when the "onetime" pref is above 1; this class never
        // writes that key.
        if (PlayerPrefs.GetInt("onetime") > 1)
        {
            myhezap.instance.ShowInterstitial();
        }
    }

    public void Go_Click()
    {
        SS.playClickSound();
        loadingpanel.SetActive (true);
        SceneManager.LoadScene("Game");
        myhezap.instance.ShowInterstitial();
    }

    public void Cancle_Click()
    {
        SS.playClickSound();
        AlertPanel.SetActive(false);
    }
    public void Level_Click(int a)
    {
        // Clicks on locked levels (a above UnlockLevel) are ignored, with no sound.
        if (tempUnlockLevel >= a)
        {

            SS.playClickSound();
            AlertPanel.SetActive(true);
            // The stored LevelNo waits until Go_Click loads the Game scene.
            PlayerPrefs.SetInt("LevelNo", a);
        }
    }
    public void Level_Click_Continue(int a)
    {
        if (tempUnlockLevel >= a)
        {
            SS.playClickSound();
            PlayerPrefs.SetInt("LevelNo", a);
        }
    }
    //Back To Previous ScenePanel
    public void Back_Click()
    {
        SceneManager.LoadScene("Menu");
        SS.playClickSound();
    }
}
