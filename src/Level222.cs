/*
 * Builds a driving level's road out of chained loft pieces and adds small particle-effect and
 * camera behaviours. Level222 reads a mode and a level number from PlayerPrefs at Start. Mode 1
 * chains randomly chosen prefabs without end. Any other mode lays the chosen level's fixed prefab
 * list in order and applies that level's coin prefab, skybox and material. Both paths connect each
 * new piece to prevLoftStartPoint, name it by a running count, let Update add pieces while fewer
 * than five lie ahead of currentCarColliderIndex, and delete old pieces by name. The CFX classes
 * each act alone on their own GameObject: random rotation or motion, an orbiting camera, removal
 * of finished particle effects, inspector help data, and a one-frame delay before particles play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    public class Level222 : MonoBehaviour {
    public GameObject colorChangerGem;
        public GameObject mycoins;
    public GameObject mycoins1;

    public GameObject[] loftPrefabOptions;
    /// <summary>
    /// The piece each new piece connects to; every creation call replaces it with the piece it just
    /// made, so the chain always extends from the newest piece.
    /// </summary>
    public GameObject prevLoftStartPoint;
    /// <summary>
    /// Counts the pieces made by this script and names the newest one. Update compares it with
    /// currentCarColliderIndex. The scene's first piece is renamed "0" and is not counted.
    /// </summary>
    private int totalRoadsCounter=0;



        /// <summary>
        /// This class only reads it. Because it is public, whatever advances it decides how far
        /// ahead Update builds.
        /// </summary>
        public int currentCarColliderIndex = 0;

    // We need this variable to delete road which is out of frame.
        public int destroyCarColliderIndex = 0;

    /// <summary>
    /// levelcount is the working list that CreateLoftObjectLevel walks. MyLevel replaces it with a
    /// copy of levelcount1 to levelcount22 for levels 1 to 22.
    /// </summary>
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
    /// <summary>
    /// Both are loaded in Start. level also keys the saved coin count and is the 1-based index into
    /// coinlevelprefab, skyboxmat and levelmat.
    /// </summary>
    private int mode,level;
    /// <summary>
    /// Index of the next levelcount entry to place. LevelIndex runs one ahead of it and bounds the
    /// walk.
    /// </summary>
    private int ranlevel;
    private int LevelIndex;
    private int increment;
    public GameObject[] coin;
    public GameObject[] coinlevelprefab;



    /// <summary>
    /// Treats the integer saved under "coinlevel" plus the level number as the count of coins
    /// already taken. It hides that many of the active "coin" objects, in the order the search
    /// returns them, and shows the rest. With a saved 3 and five coins, indices 0 to 2 are hidden
    /// and 3 and 4 stay active. A missing key reads as 0, so all coins are shown.
    /// </summary>
    void HideCollectedCoins()
    {
        coin = GameObject.FindGameObjectsWithTag("coin");
        for(int i=0;i<coin.Length;i++)
        {
            if(i<=PlayerPrefs.GetInt("coinlevel"+level)-1)
            {
                coin[i].SetActive(false);
Debug.Log("INN");
            }
            else
            {
                coin[i].SetActive(true);
                Debug.Log("Out");
            }
        }
    }
         void Start()
    {
        // The delay lets HideCollectedCoins run after the coin prefab instantiated later in this
        // Start exists.
        Invoke("HideCollectedCoins",0.1f);
        mode = PlayerPrefs.GetInt("ModeSelect");
        level = PlayerPrefs.GetInt("LevelNo");
        // Renaming FirstLoft to "0" keeps it clear of the numbered names that the cleanup
        // destroys, which start at "1". It is also the first piece ConnectWithLoft links to.
        prevLoftStartPoint = GameObject.Find("FirstLoft");
        prevLoftStartPoint.name = "0";
        prevLoftStartPoint.GetComponentInChildren<Loft>().StartMe();
        // Mode 1 is the endless random road. Every other value, including 0 for a missing key,
        // takes the fixed level path.
        if (mode==1)
        {
            for (int i = 0; i < 2; i++)
           {
                CreateLoftObject ();
            }
        }
        else
        {
            // MyLevel has to fill levelcount before the first CreateLoftObjectLevel call reads it.
            // Two pieces are laid here and Update adds the rest.
            MyLevel();
            LevelSelection();
            for (int i = 0; i < 2; i++)
            {
                CreateLoftObjectLevel();
            }
        }
    }

    // Initialize MyLevel
    void MyLevel()
    {
        // Copies element by element into a new array, so levelcount does not share the inspector
        // array it came from. A level outside 1 to 22 matches no branch and leaves levelcount as
        // it was.
        if (level == 1)
        {
            levelcount = new GameObject[levelcount1.Length];
            for (int i = 0; i < levelcount1.Length; i++)
            {
                levelcount[i] = levelcount1[i];
            }
        }
        else if (level == 2)
        {
            levelcount = new GameObject[levelcount2.Length];
            for (int i = 0; i < levelcount2.Length; i++)
            {
                levelcount[i] = levelcount2[i];
            }
        }
        else if(level == 3)
        {
            levelcount = new GameObject[levelcount3.Length];
            for (int i = 0; i < levelcount3.Length; i++)
            {
                levelcount[i] = levelcount3[i];
            }
        }
        else if (level == 4)
        {
            levelcount = new GameObject[levelcount4.Length];
            for (int i = 0; i < levelcount4.Length; i++)
            {
                levelcount[i] = levelcount4[i];
            }
        }
        else if (level == 5)
        {
            levelcount = new GameObject[levelcount5.Length];
            for (int i = 0; i < levelcount5.Length; i++)
            {
                levelcount[i] = levelcount5[i];
            }
        }
        else if (level == 6)
        {
            levelcount = new GameObject[levelcount6.Length];
            for (int i = 0; i < levelcount6.Length; i++)
            {
                levelcount[i] = levelcount6[i];
            }
        }
        else if (level == 7)
        {
            levelcount = new GameObject[levelcount7.Length];
            for (int i = 0; i < levelcount7.Length; i++)
            {
                levelcount[i] = levelcount7[i];
            }
        }
        else if (level == 8)
        {
            levelcount = new GameObject[levelcount8.Length];
            for (int i = 0; i < levelcount8.Length; i++)
            {
                levelcount[i] = levelcount8[i];
            }
        }
        else if (level == 9)
        {
            levelcount = new GameObject[levelcount9.Length];
            for (int i = 0; i < levelcount9.Length; i++)
            {
                levelcount[i] = levelcount9[i];
            }
        }
        else if (level == 10)
        {
            levelcount = new GameObject[levelcount10.Length];
            for (int i = 0; i < levelcount10.Length; i++)
            {
                levelcount[i] = levelcount10[i];
            }
        }
        else if (level == 11)
        {
            levelcount = new GameObject[levelcount11.Length];
            for (int i = 0; i < levelcount11.Length; i++)
            {
                levelcount[i] = levelcount11[i];
            }
        }
        else if (level == 12)
        {
            levelcount = new GameObject[levelcount12.Length];
            for (int i = 0; i < levelcount12.Length; i++)
            {
                levelcount[i] = levelcount12[i];
            }
        }
        else if (level == 13)
        {
            levelcount = new GameObject[levelcount13.Length];
            for (int i = 0; i < levelcount13.Length; i++)
            {
                levelcount[i] = levelcount13[i];
            }
        }
        else if (level == 14)
        {
            levelcount = new GameObject[levelcount14.Length];
            for (int i = 0; i < levelcount14.Length; i++)
            {
                levelcount[i] = levelcount14[i];
            }
        }
        else if (level == 15)
        {
            levelcount = new GameObject[levelcount15.Length];
            for (int i = 0; i < levelcount15.Length; i++)
            {
                levelcount[i] = levelcount15[i];
            }
        }
        else if (level == 16)
        {
            levelcount = new GameObject[levelcount16.Length];
            for (int i = 0; i < levelcount16.Length; i++)
            {
                levelcount[i] = levelcount16[i];
            }
        }
        else if (level == 17)
        {
            levelcount = new GameObject[levelcount17.Length];
            for (int i = 0; i < levelcount17.Length; i++)
            {
                levelcount[i] = levelcount17[i];
            }
        }
        else if (level == 18)
        {
            levelcount = new GameObject[levelcount18.Length];
            for (int i = 0; i < levelcount18.Length; i++)
            {
                levelcount[i] = levelcount18[i];
            }
        }
        else if (level == 19)
        {
            levelcount = new GameObject[levelcount19.Length];
            for (int i = 0; i < levelcount19.Length; i++)
            {
                levelcount[i] = levelcount19[i];
            }
        }
        else if (level == 20)
        {
            levelcount = new GameObject[levelcount20.Length];
            for (int i = 0; i < levelcount20.Length; i++)
            {
                levelcount[i] = levelcount20[i];
            }
        }
        else if (level == 21)
        {
            levelcount = new GameObject[levelcount21.Length];
            for (int i = 0; i < levelcount21.Length; i++)
            {
                levelcount[i] = levelcount21[i];
            }
        }
        else if (level == 22)
        {
            levelcount = new GameObject[levelcount22.Length];
            for (int i = 0; i < levelcount22.Length; i++)
            {
                levelcount[i] = levelcount22[i];
            }
        }
    }

     
   

    // Creates new loft objects and connects them with previous
    private void CreateLoftObject()
        {
        // Draws again at most once when the result repeats the previous piece's prefabID. A repeat
        // can still happen: with two prefab options, a piece matches its predecessor one time in
        // four.
        int random = Random.Range(0, loftPrefabOptions.Length);
        if (prevLoftStartPoint.GetComponentInChildren<Loft>().prefabID == random)
        {
            random = Random.Range(0, loftPrefabOptions.Length);
        }

            // Instantiate loft object
            GameObject loftInstance = Instantiate(loftPrefabOptions[random]);

        // Initialize Start Points for cars
        loftInstance.GetComponentInChildren<Loft>().StartMe();
        // Updating total road count
        totalRoadsCounter++;

            // Named by the running count
            loftInstance.name = totalRoadsCounter.ToString();

        // Stored so that the next call can compare its draw against it.
        loftInstance.GetComponentInChildren<Loft>().prefabID = random;

            // Connect it with previous road
            loftInstance.GetComponentInChildren<Loft>().ConnectWithLoft(prevLoftStartPoint);

        // Every third counted piece (3, 6, 9, and so on) gets a gem, which SpawnColorChanger
        // places 8 units above the piece's root.
        if (totalRoadsCounter % 3 == 0)
        {
            SpawnColorChanger(loftInstance.transform);
        }
           
            // Preparing new loft for next loft reference
            prevLoftStartPoint = loftInstance;

            // To remove road out of view
            if (totalRoadsCounter >= 8)
            {
                // From piece 8 on, each new piece removes the oldest numbered one: piece 8
                // destroys "1" and piece 9 destroys "2". Pieces n-6 to n remain, plus "0", which
                // the counter never reaches. GameObject.Find only sees active objects.
                destroyCarColliderIndex++;

                Destroy(GameObject.Find(destroyCarColliderIndex.ToString()));
            }

        Debug.Log(totalRoadsCounter);
        }
    /// <summary>
    /// Lays levelcount in order, one entry per call. LevelIndex rises before the check and ranlevel
    /// after placement. With a list of 3, the calls see LevelIndex 1, 2, 3 against ranlevel 0, 1, 2
    /// and place all three. From the fourth call on only LevelIndex grows and nothing is created,
    /// so totalRoadsCounter stops and the road ends.
    /// </summary>
    private void CreateLoftObjectLevel()
        {
      
        LevelIndex++;
        if (LevelIndex <= levelcount.Length)
        {
            // Instantiate loft object
            GameObject loftInstance = Instantiate(levelcount[ranlevel]);

            // Initialize Start Points for cars
            loftInstance.GetComponentInChildren<Loft>().StartMe();
            // Updating total road count
            totalRoadsCounter++;

            // Named by the running count
            loftInstance.name = totalRoadsCounter.ToString();

            // Here prefabID records the piece's position in the level list, not a random draw.
            loftInstance.GetComponentInChildren<Loft>().prefabID = ranlevel;

            // Connect it with previous road
            loftInstance.GetComponentInChildren<Loft>().ConnectWithLoft(prevLoftStartPoint);

            // Preparing new loft for next loft reference
            prevLoftStartPoint = loftInstance;

            // To remove road out of view
            if (totalRoadsCounter >= 8)
            {
                // Same removal rule as the random path, so both paths keep the same number of
                // pieces alive.
                destroyCarColliderIndex++;

                Destroy(GameObject.Find(destroyCarColliderIndex.ToString()));
            }

            ranlevel++;
        }

    }

    void Update() {
            // Adds at most one piece per frame. After Start's two pieces, the road grows over the
            // next frames until totalRoadsCounter reaches currentCarColliderIndex + 5. At index 0
            // it stops at 5, and each later step of the index allows one more piece.
            if (mode == 1)
            {
                // When car crosses 'currentCarCollider' than new loft will be instantiated
                if (currentCarColliderIndex + 5 > totalRoadsCounter)
                {
                    CreateLoftObject();
                }
            }
            else
            {
                if (currentCarColliderIndex + 5 > totalRoadsCounter)
                {
                    CreateLoftObjectLevel();
                }
            }
       
    }

    // To spawn color changer gems
    public void SpawnColorChanger(Transform trans)
    {
        // Offsets only in world y, keeping the given transform's rotation.
        Instantiate(colorChangerGem, new Vector3(trans.position.x, trans.position.y + 8,
                                            trans.position.z), trans.rotation);
    }

        /// <summary>
        /// Places the coin 10 units above the transform. SpawnCoin1 also shifts it 15 units along
        /// world z, not along the transform's facing.
        /// </summary>
        public void SpawnCoin(Transform coins)
    {
        Instantiate(mycoins, new Vector3(coins.position.x, coins.position.y + 10,
                                            coins.position.z), coins.rotation);
    }

    public void SpawnCoin1(Transform coins1)
    {
        Instantiate(mycoins1, new Vector3(coins1.position.x, coins1.position.y + 10,
                                            coins1.position.z+15), coins1.rotation);
    }
    /// <summary>
    /// level is used as a 1-based index, so it must be at least 1 and no larger than the lengths of
    /// coinlevelprefab, skyboxmat and levelmat.
    /// </summary>
    private void LevelSelection()
    {
        Instantiate(coinlevelprefab[level-1]);
        GameObject LevelPrefab=GameObject.FindGameObjectWithTag("level");
        // Each pass assigns the same skybox. The loop only matters in that an empty skyboxmat
        // leaves the skybox unchanged.
        for( int i=0;i<skyboxmat.Length;i++)
        {
            RenderSettings.skybox=skyboxmat[level-1];

        }
        for (int i = 0; i < AllPrefab.Length; i++)
        {
            // Every object in AllPrefab needs a Renderer. Each one gets the current level's
            // material.
            AllPrefab[i].GetComponent<Renderer>().material= levelmat[level-1];

        }



    }
}

/// <summary>
/// Draws each Euler angle between the matching min and max components. With the defaults, only the
/// y rotation varies, over 0 to 360 degrees.
/// </summary>
public class CFX_Demo_RandomDir: MonoBehaviour {
    public Vector3 min=new Vector3(0,0,0);
    public Vector3 max=new Vector3(0,360,0);
    private void Awake() {
        transform.eulerAngles=new Vector3(Random.Range(min.x,max.x),Random.Range(min.y,max.y),Random.Range(min.z,max.z));
    }
}
public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
    public float speed=30;
    public Vector3 baseDir=Vector3.zero;
    public Vector3 axis=Vector3.forward;
    public bool gravity=false;
    private Vector3 dir;
    private void Start() {
        // All three components are non-negative before normalizing, so the direction lies in the
        // positive octant. Scale then keeps only the axes set in axis; the default forward keeps
        // z, a value between 0 and 1. baseDir is added afterwards, so the sum is not normalized.
        dir=new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f)).normalized;
        dir.Scale(axis);
        dir+=baseDir;
    }
    private void Update() {
        // Translate without a space argument moves in local space. The gravity step adds
        // Physics.gravity times the frame time, so the object falls at a constant rate along its
        // own axes rather than accelerating.
        transform.Translate(dir*speed*Time.deltaTime);
        if (gravity){
            transform.Translate(Physics.gravity*Time.deltaTime);
        }
    }
}
public class CFX_Demo_RotateCamera : MonoBehaviour {
    /// <summary>
    /// Static, so it pauses or resumes every instance at once.
    /// </summary>
    public static bool rotating=true;
    public Transform rotationCenter;
    public float speed=30;
    void Update() {
        if(rotating){
            // Orbits around the world up axis through rotationCenter at speed degrees per second.
            transform.RotateAround(rotationCenter.position,Vector3.up,speed*Time.deltaTime);
        }
    }
}

public class CFX_Demo_Translate : MonoBehaviour {
    public float speed=30;
    public bool gravity=false;	
    public Vector3 rotation=Vector3.forward;
    public Vector3 axis=Vector3.forward;
    private Vector3 dir;
    private void Start() {
        // Random angles from 0 to 360 are masked component-wise by rotation, so the default
        // forward randomizes only the roll about z.
        dir=new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
        dir.Scale(rotation);
        transform.localEulerAngles=dir;		
    }
    private void Update() {
        // Moves along axis in the object's own frame at speed units per second. The roll set in
        // Start changes the path only when axis is not parallel to z.
        transform.Translate(axis*speed*Time.deltaTime,Space.Self);
    }
}




/// <summary>
/// Guarantees that the GetComponent&lt;ParticleSystem&gt; calls below find a system.
/// </summary>
[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;
      /// <summary>
      /// Polls every half second. IsAlive(true) also counts child systems, so the object goes only
      /// when every particle in the hierarchy is gone. break ends the coroutine after acting.
      /// </summary>
      IEnumerator CheckIfAlive () {
        while(true){
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true)){
                if(OnlyDeactivate){
               this.gameObject.SetActive(false);
                }
                else {
                    GameObject.Destroy(this.gameObject);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Starting from OnEnable means an object that was only deactivated begins polling again when
    /// it is re-enabled.
    /// </summary>
    private void OnEnable() {
        StartCoroutine("CheckIfAlive");
    }
}


public class CFX_InspectorHelp : MonoBehaviour {
    public bool Locked=false;
    public string Title;
    public string HelpText;
    public int MsgType;
    /// <summary>
    /// The "Unlock editing" context-menu entry sets Locked back to false.
    /// </summary>
    [ContextMenu("Unlock editing")]
       void Unlock(){
        Locked=false;
    }
}        
/// <summary>
/// Holds back every particle system in the hierarchy for one frame after the object is enabled.
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour {	
     ParticleSystem[] systems;
         IEnumerator WaitFrame()
        {
        
        // yield return null resumes on the next frame, where emission is switched back on and each
        // system plays together with its children.
        yield return null;
        foreach(ParticleSystem system in systems){			
            system.enableEmission=true;
            system.Play(true);	
        }
    }
    private void OnEnable() {
        // GetComponentsInChildren includes this object's own system. Emission is switched off at
        // once so nothing emits in the enabling frame.
        systems=GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem system in systems){			
            system.enableEmission=false;
        }
        StartCoroutine("WaitFrame");
    }
}
