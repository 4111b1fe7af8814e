/*
 * Drives a drift car on Unity physics, steered by screen-half touches or the A and D keys. Update
 * turns input into left and right flags, and FixedUpdate consumes them while the static AnimPlay
 * is true. Each physics step pushes the body forward below a speed cap and casts four downward
 * rays to level pitch and roll and to detect ground. The same step turns held steering into rising
 * drag and yaw, and that drag then drives the body lean, skid sound, skid marks and smoke. Start
 * loads speed tuning from saved level and mode prefs, and in mode 1 repeating timers add score and
 * raise speed; trigger contacts handle finish, coins and gems.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until the first Car has started; a later Car overwrites
    /// it.
    /// </summary>
    public static Car instance = null;
    /// <summary>
    /// Indexed by saved per-car color prefs in setTextureWheel; an unset pref reads as 0 and picks
    /// the first texture.
    /// </summary>
    public Texture[] CarColorOptionList;
    public Material carMat;
    public Texture[] CarRimOptionList;
    public Material rimMat;
    /// <summary>
    /// Receives the current road piece index and the gem flag; the road-tracking code in
    /// FixedUpdate skips it when null.
    /// </summary>
    public Level levelObject;

    /// <summary>
    /// The four wheels are spun each physics step by RotateWheels; CalculateRPM also reads wheel1's
    /// rotation.
    /// </summary>
    public GameObject wheel1;
    public GameObject wheel2;
    public GameObject wheel3;
    public GameObject wheel4;
    private Rigidbody rb;
    /// <summary>
    /// Only y is written, as plus or minus the current turn rate; RotateCarModel reads its sign and
    /// size to pick a lean direction. It is not cleared when steering stops, but drag drops to 0
    /// then, so the lean condition fails anyway.
    /// </summary>
    public Vector3 eulerAngleVelocity;
    private float currForwardSpeed;
    /// <summary>
    /// True when the left ray hit within 2 units; SkidMarks lays a left mark only while this holds.
    /// </summary>
    public bool leftsideTouching;
    public bool rightsideTouching;
    private Skidmarks skidmarks;
    private GameObject goCanvas;
    private UIManager UIM;
    /// <summary>
    /// Per-level coin total, loaded in Awake from "coinlevel" plus the saved level number and
    /// written back on each coin pickup.
    /// </summary>
    public int tempcoin;
    int Level;
    /// <summary>
    /// Static, so it survives scene loads; Awake zeroes it so each run counts only its own pickups.
    /// </summary>
    public static int cointake;
    private GameObject goSound;
    private SoundScript SS;
    /// <summary>
    /// Nothing in this class sets it; while false, FixedUpdate does nothing and Update ignores
    /// touches, although A and D still set the flags.
    /// </summary>
    public static bool AnimPlay;


    [Header("skid gas")]
    public GameObject skidgas;
    public GameObject skidgas1;


    public GameObject particle1;
    public GameObject particle2;
    public GameObject particle3;
    public GameObject particle4;
    public GameObject particle5;
    /// <summary>
    /// Gates SkidSound; set false when the left ray misses with a sound object present, and true
    /// again when the left ray hits.
    /// </summary>
    private bool skidonoff;

    /// <summary>
    /// Velocity magnitude times 3.6, which is km/h when one unit is a metre; for example, 30
    /// units/s gives 108, which passes scoreCalculate's threshold of 100.
    /// </summary>
    public float scorecontinue;


    /// <summary>
    /// Consecutive grounded physics steps that a side has been held; turning starts only once the
    /// count exceeds 3.
    /// </summary>
    int leftcount;
    int rightcount;

    [Header("Wheels")]
    public GameObject leftwheel;
    public GameObject rightwheel;
    /// <summary>
    /// Number of CarSpeedIncreaseInfinite calls so far; it selects which speed step applies.
    /// </summary>
    int CarSpeedCount;

    public GameObject box;
    public GameObject leftSide;
    public GameObject rightSide;
    public GameObject frontSide;
    public GameObject backSide;
    public GameObject carModel;
    /// <summary>
    /// Seconds spent with neither side ray hitting; when it reaches 3, Update calls GameOver.
    /// </summary>
    public float FreeFallTimer;
    public Transform camTransform;
    /// <summary>
    /// Hit points and normals from the latest side rays, passed to AddSkidMark; a miss sets the
    /// point to zero.
    /// </summary>
    Vector3 leftSkidPoint, rightSkidPoint, leftSkidNormal, rightSkidNormal;
    /// <summary>
    /// Turn rates in degrees per second; FixedUpdate grows them while a side is held, caps them at
    /// 300 and resets them to rotationSpeedAdd when nothing is held.
    /// </summary>
    float leftRotationSpeed = 150;
    float rightRotationSpeed = 150;
    /// <summary>
    /// Start overwrites these inspector values through CarspeedByLevels, so the defaults here only
    /// last until then.
    /// </summary>
    public float forwardSpeed = 1;
    public float rotationSpeedAdd = 50;
    /// <summary>
    /// Added to rb.drag on each turning step while drag is at most maxDrag. With 0.4 and a cap of
    /// 3, drag climbs 0.4, 0.8 and so on to 2.8, then takes one more step to 3.2 and stops.
    /// </summary>
    public float rotationDrag = 0.1f;
    public float maxSpeed = 50;
    public float maxDrag = 3;
    public float topSpeed = 100;
    /// <summary>
    /// A value of -1 means no mark is being laid; otherwise it holds the index the last AddSkidMark
    /// call returned, which is passed back on the next call.
    /// </summary>
    int leftSkidIndex = -1;
    int rightSkidIndex = -1;
    public Image WorngWayImage;
    float score;
    /// <summary>
    /// Set by touch halves while AnimPlay is true, and by the A and D keys; FixedUpdate reads them.
    /// </summary>
    bool left, right;
    float Pitch;
    float PitchDelay;
    Vector3 currentEuler;
    Vector3 previousEuler;
    float myrotation;
    float yDegreesPerCall;
    private float currentSpeed;
    private float pitch;
    private float gearRPM;
    private float mydrag;
    /// <summary>
    /// Incremented by scoreCalculate and copied into UIManager.score as an int.
    /// </summary>
    [HideInInspector] public float scoreDistance;

	/// <summary>
	/// Runs only if the wrong-way heading has persisted for the 1 s Invoke delay set in Update.
	/// </summary>
	void AlertOn()
	{
		WorngWayImage.enabled = true;
    }
    /// <summary>
    /// Hides the finish particles and smoke before the first frame, and loads the coin total for
    /// the saved level.
    /// </summary>
    void Awake()
    {
        particle1.SetActive(false);
        particle2.SetActive(false);
        particle3.SetActive(false);
        particle4.SetActive(false);
        particle5.SetActive(false);
        skidgas.SetActive(false);
        skidgas1.SetActive(false);
        Level = PlayerPrefs.GetInt("LevelNo");
        tempcoin = PlayerPrefs.GetInt("coinlevel" + Level);
        cointake=0;
        skidonoff=true;
    }
    /// <summary>
    /// Each call advances one step. Calls 1 to 5 set the listed values, and the sixth and every
    /// later call set 130. Since StartSpeedofEndless repeats it every 10 s from time 0, the car
    /// reaches 130 at 50 s; the repetition is cancelled on free-fall game over.
    /// </summary>
    void CarSpeedIncreaseInfinite()
	{
        CarSpeedCount++;
		if (CarSpeedCount==1)
		{
            forwardSpeed = 80;
            rotationSpeedAdd = 90;
            rotationDrag = 1.2f;
            maxSpeed = 80;
         }
		else if (CarSpeedCount==2)
		{
            forwardSpeed = 105;
            rotationSpeedAdd = 115;
            rotationDrag = 0.4f;
            maxSpeed = 105;
        }
		else if (CarSpeedCount == 3)
		{
            forwardSpeed = 110;
            rotationSpeedAdd = 120;
            rotationDrag = 0.35f;
            maxSpeed = 110;
        }
		else if (CarSpeedCount == 4)
		{
            forwardSpeed = 115;
            rotationSpeedAdd = 120;
            rotationDrag = 0.3f;
            maxSpeed = 115;
        }
		else if (CarSpeedCount == 5)
		{
            forwardSpeed = 120;
            rotationSpeedAdd = 120;
            rotationDrag = 0.3f;
            maxSpeed = 120;
        }
        else
        {
            forwardSpeed = 130;
            rotationSpeedAdd = 125;
            rotationDrag = 0.2f;
            maxSpeed = 130;
        }
    }

    /// <summary>
    /// The local Level hides the field of the same name but reads the same pref. In mode 0, the
    /// level picks mass and tuning, for example level 10 gives mass 2000 and speed 90. Levels above
    /// 20, and 0 when no level is saved, fall to the last branch at 120.
    /// </summary>
    void CarspeedByLevels()
    {
        int modeSelect = PlayerPrefs.GetInt("ModeSelect");
        int Level = PlayerPrefs.GetInt("LevelNo");
        if (modeSelect == 0)
        {
            if (Level == 1)
            {
                GetComponent<Rigidbody>().mass = 1000;
                forwardSpeed = 60;
                rotationSpeedAdd = 70;
                rotationDrag = 1f;
                maxSpeed = 60;
            }
            else if (Level == 2 || Level == 3)
            {
                GetComponent<Rigidbody>().mass = 1000;
                forwardSpeed = 65;
                rotationSpeedAdd = 70;
                rotationDrag = 1f;
                maxSpeed = 65;
            }
            else if (Level == 4)
            {
                GetComponent<Rigidbody>().mass = 1000;
                forwardSpeed = 70;
                rotationSpeedAdd = 80;
                rotationDrag = 1.1f;
                maxSpeed = 70;
            }
            else if (Level == 5)
            {
                GetComponent<Rigidbody>().mass = 1000;
                forwardSpeed = 75;
                rotationSpeedAdd = 80;
                rotationDrag = 1.2f;
                maxSpeed = 75;
            }
            else if (Level == 6)
            {
                GetComponent<Rigidbody>().mass = 1000;
                forwardSpeed = 80;
                rotationSpeedAdd = 90;
                rotationDrag = 1.2f;
                maxSpeed = 80;
            }
            else if (Level == 7 || Level == 8)
            {
                GetComponent<Rigidbody>().mass = 1000;
                forwardSpeed = 85;
                rotationSpeedAdd = 90;
                rotationDrag = 1.2f;
                maxSpeed = 85;
            }
            else if (Level == 9 || Level == 10)
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 90;
                rotationSpeedAdd = 100;
                rotationDrag = 0.4f;
                maxSpeed = 90;
            }
            else if (Level == 11 || Level == 12)
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 95;
                rotationSpeedAdd = 100;
                rotationDrag = 0.4f;
                maxSpeed = 95;
            }
            else if (Level == 13 || Level == 14)
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 100;
                rotationSpeedAdd = 110;
                rotationDrag = 0.4f;
                maxSpeed = 100;
            }
            else if (Level == 15 || Level == 16)
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 105;
                rotationSpeedAdd = 115;
                rotationDrag = 0.4f;
                maxSpeed = 105;
            }
            else if (Level == 17 || Level == 18)
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 110;
                rotationSpeedAdd = 120;
                rotationDrag = 0.35f;
                maxSpeed = 110;
            }
            else if (Level == 19 || Level == 20)
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 115;
                rotationSpeedAdd = 120;
                rotationDrag = 0.3f;
                maxSpeed = 115;
            }
            else
            {
                GetComponent<Rigidbody>().mass = 2000;
                forwardSpeed = 120;
                rotationSpeedAdd = 120;
                rotationDrag = 0.3f;
                maxSpeed = 120;
            }
        }
        else
        {
            GetComponent<Rigidbody>().mass = 2000;
            forwardSpeed = 105;
            rotationSpeedAdd = 115;
            rotationDrag = 0.4f;
            maxSpeed = 105;
        }

    }



    /// <summary>
    /// Publishes the instance and applies speed tuning, which fetches the Rigidbody itself because
    /// rb is assigned only below. It then finds the sound object and the canvas UI by name; both
    /// stay null if they are missing.
    /// </summary>
    void Start()
    {
        instance = this;
        CarspeedByLevels();
        goSound = GameObject.Find("BGSound");
		if (goSound)
		{
            SS = goSound.GetComponent<SoundScript>();
        }

        setTextureWheel();
        goCanvas = GameObject.Find("Canvas");
        if (goCanvas)
        {
            UIM = goCanvas.GetComponent<UIManager>();
        }
        rb = GetComponent<Rigidbody>();


        // A missing Skidmarks object is tolerated, because SkidMarks checks it before each
        // AddSkidMark call.
        if (FindObjectOfType(typeof(Skidmarks)))
        {
            skidmarks = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
        }
        else
        {
            Debug.Log("No skidmarks object found. Skidmarks will not be drawn");
        }

        // If the saved pref is 123 and AnimPlay is already true in mode 1, scoring starts at once;
        // otherwise FixedUpdate starts it on the first left-ray hit, or InvokeStart does.
        if (PlayerPrefs.GetInt("HandAnimation") == 123)
        {
            if (AnimPlay==true)
            {
                if (PlayerPrefs.GetInt("ModeSelect") == 1)
                {
                    InvokeRepeating("scoreCalculate", 0f, 0.8f);
			    }
			}
        }
    }


    /// <summary>
    /// Public entry that starts the 0.8 s score timer in mode 1 only, with the first call
    /// immediate.
    /// </summary>
    public  void InvokeStart()
    {
		if (PlayerPrefs.GetInt("ModeSelect") == 1)
		{
            Debug.Log("firsttime");
            InvokeRepeating("scoreCalculate", 0, 0.8f);


        }
    }

    /// <summary>
    /// Mode 1 only; the first speed step is applied immediately and the next ones follow every 10
    /// s.
    /// </summary>
    public void StartSpeedofEndless()
	{
		if (PlayerPrefs.GetInt("ModeSelect")==1)
		{
            InvokeRepeating("CarSpeedIncreaseInfinite", 0, 10);

        }
    }

    /// <summary>
    /// The object's name selects which saved prefs to use: MonsterCar1 to MonsterCar3 read the Car4
    /// to Car6 keys. A name that matches no branch leaves both materials unchanged.
    /// </summary>
    void setTextureWheel()
	{
		if (gameObject.name== "Car1")
		{
            carMat.mainTexture = CarColorOptionList[PlayerPrefs.GetInt("Car1Color")];
            rimMat.mainTexture = CarRimOptionList[PlayerPrefs.GetInt("Car1Rim")];


        }
		else if (gameObject.name == "Car2")
		{
            carMat.mainTexture = CarColorOptionList[PlayerPrefs.GetInt("Car2Color")];
            rimMat.mainTexture = CarRimOptionList[PlayerPrefs.GetInt("Car2Rim")];


        }
		else if (gameObject.name == "Car3")
		{
            carMat.mainTexture = CarColorOptionList[PlayerPrefs.GetInt("Car3Color")];
            rimMat.mainTexture = CarRimOptionList[PlayerPrefs.GetInt("Car3Rim")];
        }
        else if (gameObject.name == "MonsterCar1")
        {
            carMat.mainTexture = CarColorOptionList[PlayerPrefs.GetInt("Car4Color")];
            rimMat.mainTexture = CarRimOptionList[PlayerPrefs.GetInt("Car4Rim")];


        }
        else if (gameObject.name == "MonsterCar2")
        {
            carMat.mainTexture = CarColorOptionList[PlayerPrefs.GetInt("Car5Color")];
            rimMat.mainTexture = CarRimOptionList[PlayerPrefs.GetInt("Car5Rim")];


        }
        else if (gameObject.name == "MonsterCar3")
        {
            carMat.mainTexture = CarColorOptionList[PlayerPrefs.GetInt("Car6Color")];
            rimMat.mainTexture = CarRimOptionList[PlayerPrefs.GetInt("Car6Rim")];
        }

    }

    /// <summary>
    /// Returns the camera to the origin and puts the car at (0, 6, 9) with no rotation, no velocity
    /// and no drag. It also freezes physics rotation and sets the mass to 1000 whatever the level
    /// tuning was.
    /// </summary>
    void ResetCar()
    {
        camTransform.position = new Vector3(0, 0, 0);
        camTransform.rotation = Quaternion.identity;
        transform.position = new Vector3(0, 6, 9);
        transform.rotation = Quaternion.identity;
        transform.Rotate(0, 0, 0);
        rb.drag = 0;
        rb.velocity = new Vector3(0, 0, 0);
        rb.freezeRotation = true;
        currForwardSpeed = forwardSpeed;
        rb.mass = 1000;

    }
    /// <summary>
    /// change Car Color
    /// </summary>
    /// <param name="option">option is index of texture</param>
    public void ChangeCarColor(int option)
    {
        // Indexes other than 0 to 2 leave the texture as it was.
        if (option == 0)
        {
            carMat.mainTexture = CarColorOptionList[0];
        }
        else if (option == 1)
        {
            carMat.mainTexture = CarColorOptionList[1];
        }
        else if (option == 2)
        {
            carMat.mainTexture = CarColorOptionList[2];
        }
    }

    /// <summary>
    /// Leans the visual body around its local z axis while the physics body turns. The lean needs
    /// drag above 1.5 and speed above 40. With rotationDrag 0.4, drag reaches 1.6 on the fourth
    /// turning step, the seventh held grounded step, so short taps never lean.
    /// </summary>
    void RotateCarModel()
    {
        float lastFlip = carModel.transform.localEulerAngles.z;//Current rotation of car model.
        bool IsSpeedGood = false;
        if (rb.drag > 1.5)
        {
            if (rb.velocity.magnitude > 40)
            {
                IsSpeedGood = true;
            }
        }
        // Lean rate in degrees per second; for example, 60 units/s leans at 40 degrees per second.
        float speed = rb.velocity.magnitude / 1.5f;
        bool Change = false;
        // For a right turn the angle decreases from 0; Unity reports it as 359 down to 301, so the
        // lean stops near 300, that is 60 degrees. A left turn increases the angle and stops at
        // 40, so the two directions differ.
        if (eulerAngleVelocity.y > 50 && IsSpeedGood)
        {
            if (lastFlip < 50)
            {
                Change = true;
            }
            else
            {
                if (lastFlip > 300)
                {
                    Change = true;
                }
            }


            if (Change)
            {
                lastFlip -= speed * Time.deltaTime;
                carModel.transform.localEulerAngles = new Vector3(carModel.transform.localEulerAngles.x, carModel.transform.localEulerAngles.y, lastFlip);
                // Raises the body by the angle divided by 100, for example 3.3 units at 330
                // degrees, and eases it there by a deltaTime fraction. FixedUpdate eases it back
                // toward the physics body before this runs.
                Vector3 move = new Vector3(transform.position.x, transform.position.y + lastFlip / 100f, transform.position.z);
                carModel.transform.position = Vector3.Lerp(carModel.transform.position, move, Time.deltaTime);
            }

        }
        else if (eulerAngleVelocity.y < -50 && IsSpeedGood)
        {
            Change = false;
            if (lastFlip < 40)
            {
                Change = true;
            }
            else
            {
                if (lastFlip > 290)
                {
                    Change = true;
                }
            }
            if (Change)
            {
                lastFlip += speed * Time.deltaTime;
                carModel.transform.localEulerAngles = new Vector3(carModel.transform.localEulerAngles.x, carModel.transform.localEulerAngles.y, lastFlip);
                Vector3 move = new Vector3(transform.position.x, transform.position.y + lastFlip / 100f, transform.position.z);
                carModel.transform.position = Vector3.Lerp(carModel.transform.position, move, Time.deltaTime);
            }

        }
        else
        {
            // Straightening moves angles between 3 and 180 down and angles between 180 and 357 up.
            // It stops within about 3 degrees of upright, so the body can rest slightly tilted or
            // overshoot by one step.
            if (lastFlip > 3 && lastFlip < 180)
            {
                lastFlip -= speed * Time.deltaTime;

            }
            if (lastFlip > 180 && lastFlip < 357)
            {
                lastFlip += speed * Time.deltaTime;
            }
            carModel.transform.localEulerAngles = new Vector3(carModel.transform.localEulerAngles.x, carModel.transform.localEulerAngles.y, lastFlip);

        }

    }
    void Update()
    {

        // Computed every frame, even while AnimPlay is false, so scoreCalculate always sees the
        // current speed.
        scorecontinue = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        if (AnimPlay == true)
        {
            if (skidonoff==true)
            {
                SkidSound();
            }
       

            if (transform.localEulerAngles.y < 0)
            {
                myrotation = transform.localEulerAngles.y * -1;
            }

            // A yaw between 135 and 225 degrees faces roughly opposite the start heading. Each
            // such frame schedules another AlertOn, and leaving the range cancels every pending
            // one and hides the image at once.
            if (transform.localEulerAngles.y > 135 && transform.localEulerAngles.y < 225)
            {
                Invoke("AlertOn", 1);
	        }
	        else
	        {
                CancelInvoke("AlertOn");
                    WorngWayImage.enabled = false;
	        }

            // FreeFallTimer is counted in FixedUpdate; it resets to 0 after game over so the call
            // does not repeat on the next frame.
            if (FreeFallTimer >= 3)
            {
                UIM.GameOver();
                CancelInvoke("CarSpeedIncreaseInfinite");
                FreeFallTimer = 0;
            }

            // A touch left of centre sets left and one right of centre sets right, while a touch
            // exactly at the centre sets neither. Ending any touch clears both flags, even while
            // another finger is still down.
            for (int i = 0; i < Input.touchCount; ++i)
            {

                if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    if (Input.GetTouch(i).position.x < Screen.width / 2)
                    {
                        left = true;

                        // Front wheels spin with speed and yaw to 330 degrees, which is minus 30,
                        // for left, and to 30 for right.
                        rightwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 330, transform.localRotation.z);  //rotation of front wheel
                        leftwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 330, transform.localRotation.z);
                    }
                    if (Input.GetTouch(i).position.x > Screen.width / 2)
                    {
                        right = true;
                        rightwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 30, transform.localRotation.z); //rotation of front wheel
                        leftwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 30, transform.localRotation.z);
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
                    left = false;
                    right = false;
                    rightwheel.transform.localRotation = Quaternion.Euler(transform.localRotation.x, 0, transform.localRotation.z); //rotation of front wheel
                    leftwheel.transform.localRotation = Quaternion.Euler(transform.localRotation.x, 0, transform.localRotation.z);
                }
            }
            

		}

        // A press or release of A or D clears both flags and straightens the wheels; the GetKey
        // checks below set them again for any key still held. This also clears flags that touches
        // had set.
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
        {

            right = false;
            left = false;
            rightwheel.transform.localRotation = Quaternion.Euler(transform.localRotation.x, 0, transform.localRotation.z); //rotation of front wheel
            leftwheel.transform.localRotation = Quaternion.Euler(transform.localRotation.x, 0, transform.localRotation.z);
		}
        if (Input.GetKey(KeyCode.D))
        {

            right = true;
            // Because this runs every frame that D is held, it resets the rate that FixedUpdate
            // grows, so keyboard turns stay near rotationSpeedAdd; touch turns are not reset and
            // can climb toward 300.
            rightRotationSpeed = rotationSpeedAdd;
            leftRotationSpeed = rotationSpeedAdd;
            rightwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 30, transform.localRotation.z); //rotation of front wheel
            leftwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 30, transform.localRotation.z);
        }
        if (Input.GetKey(KeyCode.A))
        {
            left = true;
            rightRotationSpeed = rotationSpeedAdd;
            leftRotationSpeed = rotationSpeedAdd;
            rightwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 330, transform.localRotation.z);  //rotation of front wheel
            leftwheel.transform.localRotation = Quaternion.Euler(-(rb.velocity.magnitude * 500) * Time.deltaTime, 330, transform.localRotation.z);
        }

    }

    /// <summary>
    /// Runs every 0.8 s and adds one point only above 100, for example 40 s at high speed gives 50
    /// points; below 100 the score just gets copied again.
    /// </summary>
    public  void scoreCalculate()
    {
		if (scorecontinue >100)
		{

            scoreDistance++;
        }

        UIManager.score = (int)scoreDistance;
    }


    /// <summary>
    /// Converts degrees per call into the 60/360 scale; for example, a 36 degree change between
    /// calls gives 6.
    /// </summary>
    void CalculateRPM()
    {
        currentEuler = wheel1.transform.rotation.eulerAngles;
        yDegreesPerCall = Mathf.Abs(currentEuler.y - previousEuler.y);
        gearRPM = 60 / 360f * yDegreesPerCall;

        previousEuler = currentEuler;
    }

    /// <summary>
    /// Only while AnimPlay is true. The order is thrust, body lean, pitch levelling, roll levelling
    /// with ground detection, downforce or free fall, steering, and then the wheel and skid-mark
    /// visuals.
    /// </summary>
    void FixedUpdate()
    {
        if (AnimPlay == true)
        {
            currForwardSpeed = forwardSpeed;
            carModel.transform.position = Vector3.Lerp(carModel.transform.position, transform.position, Time.deltaTime);
            if (rb.velocity.magnitude >= maxSpeed)
            {

            }
            else
            {
                // Force scales with forwardSpeed; at 60 with a 0.02 s step it is 120000 per step.
                // At or above maxSpeed no thrust is added, and only drag slows the car.
                rb.AddForce(transform.forward * (currForwardSpeed * 100000f) * Time.fixedDeltaTime);
            }
            RotateCarModel();

            RaycastHit hit;
            float frontDis = 0;
            float backDis = 0;
            // Rays go down the car's own axis with no length limit; a distance of 0 means no hit.
            // If the front is more than 0.2 farther from the ground, the car pitches nose-down at
            // 100 degrees per second, and the back case does the reverse.
            if (Physics.Raycast(frontSide.transform.position, transform.up * -20, out hit))
            {
                frontDis = Vector3.Distance(frontSide.transform.position, hit.point);
                Debug.DrawLine(frontSide.transform.position, hit.point);
            }
            if (Physics.Raycast(backSide.transform.position, transform.up * -20, out hit))
            {
                backDis = Vector3.Distance(backSide.transform.position, hit.point);
                Debug.DrawLine(backSide.transform.position, hit.point);
            }
            if (frontDis != 0 && backDis != 0)
            {
                if (frontDis > (backDis + 0.2f))
                {
                    transform.Rotate(100 * Time.deltaTime, 0, 0);
                }
                if (backDis > (frontDis + 0.2f))
                {
                    transform.Rotate(-100 * Time.deltaTime, 0, 0);
                }
            }

            float leftDis = 0;
            float rightDis = 0;
            // The left ray also serves as the ground check: a hit restarts the mode 1 score timer
            // if it is not running, and records which road piece lies below.
            if (Physics.Raycast(leftSide.transform.position, transform.up * -20, out hit))
            {
                if (!IsInvoking("scoreCalculate"))
                {
                    if (PlayerPrefs.GetInt("ModeSelect") == 1)
                    {
						InvokeRepeating("scoreCalculate", 0f, 0.8f);
					}
                }
                if (levelObject != null)
                {
                    if (hit.collider.gameObject.tag == "road" || hit.collider.gameObject.tag == "level")
                    {
                        // The hit collider's parent name must be an integer, such as "12", or
                        // int.Parse throws FormatException.
                        levelObject.currentCarColliderIndex = int.Parse(hit.collider.transform.parent.name);
                        if (hit.collider.transform.parent.tag == "circle")
                        {
							UIManager.instance.perLevelComp.text = "100%";
                        }
                    }
                }
                leftDis = Vector3.Distance(leftSide.transform.position, hit.point);
                leftSkidPoint = hit.point;
                leftSkidNormal = hit.normal;
                Debug.DrawLine(leftSide.transform.position, hit.point);
                // Within 2 units counts as touching for skid marks; farther hits still give a
                // distance for levelling.
                if (leftDis < 2)
                {

                    leftsideTouching = true;
                }
                else
                {
                    leftsideTouching = false;
                }
                skidonoff = true;
            }
            else
            {
                leftSkidPoint = new Vector3(0, 0, 0);
                leftsideTouching = false;
                if (PlayerPrefs.GetInt("ModeSelect") == 1)
                {
                    CancelInvoke("scoreCalculate");
                }
                    WorngWayImage.enabled = false;
                if (SS)
                {
                    SS.SkidStop();
                    skidonoff = false;
                    SS.skid.volume = 0;
					 skidgas.SetActive(false);
                     skidgas1.SetActive(false);
				}
                
            }
            if (Physics.Raycast(rightSide.transform.position, transform.up * -20, out hit))
            {
                rightDis = Vector3.Distance(rightSide.transform.position, hit.point);
                rightSkidPoint = hit.point;
                rightSkidNormal = hit.normal;
                Debug.DrawLine(rightSide.transform.position, hit.point);

                if (rightDis < 2)
                {

                    rightsideTouching = true;

                }
                else
                {
                    rightsideTouching = false;

                }
            }
            else
            {
                rightSkidPoint = new Vector3(0, 0, 0);
                rightsideTouching = false;
            }

            // Rolls toward the side that is farther from the ground, at 100 degrees per second,
            // with a 0.2 dead band so small differences are left alone.
            if (leftDis != 0 && rightDis != 0)
            {
                if (rightDis > (leftDis + 0.2f))
                {
                    transform.Rotate(0, 0, -100 * Time.deltaTime);
                }
                if (leftDis > (rightDis + 0.2f))
                {
                    transform.Rotate(0, 0, 100 * Time.deltaTime);
                }
            }
            // Both sides are clear of the ground but within 20 units, so the car is pushed down
            // its own axis in proportion to the gap. For example, 3 plus 3 gives 6, times 50 gives
            // 300, which at 0.02 s is 600000 downward.
            if (rightDis > 2 && rightDis < 20 && leftDis > 2 && leftDis < 20)
            {
                float value = (rightDis + leftDis);
                value = value * 50;
                rb.freezeRotation = true;
                rb.AddForce(transform.up * (value * -100000f) * Time.fixedDeltaTime);
            }
            // Both rays missed, so the car counts as airborne: time accumulates toward game over
            // and a strong world-down force pulls it back.
            if (rightDis == 0 && leftDis == 0)
            {
                // Landing (either side ray hitting again) sets it back to 0, as does game over.
                FreeFallTimer = FreeFallTimer + Time.deltaTime;
                rb.AddForce(Vector3.up * -5000000f * Time.fixedDeltaTime);
            }
            else
            {
                FreeFallTimer = 0;
                // For the first 3 held grounded steps drag stays 0 and there is no turn. After
                // that drag rises by rotationDrag and the rate grows by rotationSpeedAdd per
                // second less the current speed per second. With 70, speed 60 and a 0.02 s step
                // that is +1.4 - 1.2 = +0.2 per step; no lower bound is applied.
                if (left)
                {
                    leftcount++;
                    rightcount = 0;

                    if (leftcount > 3)
                    {

                        if (rb.drag <= maxDrag)
                        {
                            rb.drag = rb.drag + rotationDrag;
                        }
                        leftRotationSpeed = leftRotationSpeed + (rotationSpeedAdd * Time.deltaTime);
                        leftRotationSpeed = leftRotationSpeed - (rb.velocity.magnitude * Time.deltaTime);
                        if (leftRotationSpeed >= 300)
                        {
                            leftRotationSpeed = 300;
                        }
                        // Negative yaw turns left; the delta is multiplied on the right, so it
                        // applies in the car's local frame.
                        eulerAngleVelocity.y = -leftRotationSpeed;
                        Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.fixedDeltaTime);
                        rb.MoveRotation(rb.rotation * deltaRotation);
                    }
                    else
                    {
                        rb.drag = 0;
                    }
                }
                // With both flags set, each block zeroes the other's counter, so neither count
                // passes 3 and drag is set to 0: holding both sides gives no turn.
                if (right)
                {
                    rightcount++;
                    leftcount = 0;
                    if (rightcount > 3)
                    {
                        if (rb.drag <= maxDrag)
                        {
                            rb.drag = rb.drag + rotationDrag;
                        }
                        rightRotationSpeed = rightRotationSpeed + (rotationSpeedAdd * Time.deltaTime);
                        rightRotationSpeed = rightRotationSpeed - (rb.velocity.magnitude * Time.deltaTime);
                        if (rightRotationSpeed >= 300)
                        {
                            rightRotationSpeed = 300;
                        }

                        eulerAngleVelocity.y = rightRotationSpeed;

                        Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.fixedDeltaTime);
                        rb.MoveRotation(rb.rotation * deltaRotation);

                    }
                    else
                    {
                        rb.drag = 0;
                    }
                }
                // No input resets the counters, the turn rates and drag, which also ends the lean,
                // skid sound and new skid marks.
                if (!right && !left)
                {
                    rightcount = 0;
                    leftcount = 0;
                    rightRotationSpeed = rotationSpeedAdd;
                    leftRotationSpeed = rotationSpeedAdd;
                    rb.drag = 0;
                }
            }

            RotateWheels();
            SkidMarks();
        }
    }

    /// <summary>
    /// Plays only when the "Drift_Car_Sound" pref is 0, the default when unset, and a sound object
    /// exists. Drag above 0.2 means a turn is under way: volume goes full while moving, otherwise
    /// it fades by 1.5 per second and stops below 0.05. A fade from 1 takes about 0.63 s.
    /// </summary>
    public void SkidSound()
    {
		if (PlayerPrefs.GetInt("Drift_Car_Sound") == 0 && SS)
		{
            mydrag = rb.drag;
            if (mydrag > 0.2f)
            {
                if (rb.velocity.magnitude > 1f)
                {
                    SS.skid.volume = 1;
                }
                else
                {
                    SS.skid.volume = SS.skid.volume - (Time.deltaTime * 1.5f);
                }

                if (SS.skid.isPlaying == false)
                {
                    SS.skid.Play();
                }
            }
            else
            {
                SS.skid.volume = SS.skid.volume - (Time.deltaTime * 1.5f);
                if (SS.skid.volume < 0.05f)
                {
                    SS.skid.Stop();
                }
            }
        }
    } 

    /// <summary>
    /// Each side lays a mark only while its ray touched within 2 units and drag exceeds 0.2,
    /// passing drag/6 as the third argument, for example 1.2 gives 0.2. A break resets that side's
    /// index to -1. The smoke is switched on here and off only on a left-ray miss or finish.
    /// </summary>
    void SkidMarks()
    {
        float drag = rb.drag;
        if (leftsideTouching)
        {

            if (drag > 0.2f)
            {
                if (skidmarks) leftSkidIndex = skidmarks.AddSkidMark(leftSkidPoint, leftSkidNormal, drag / 6, leftSkidIndex);
                skidgas.SetActive(true);
                skidgas1.SetActive(true);
            }
            else
            {
                leftSkidIndex = -1;
            }

        }
        else
        {
            leftSkidIndex = -1;
        }
        if (rightsideTouching)
        {
            if (drag > 0.2f)
            {
                if (skidmarks) rightSkidIndex = skidmarks.AddSkidMark(rightSkidPoint, rightSkidNormal, drag / 6, rightSkidIndex);
                skidgas.SetActive(true);
                skidgas1.SetActive(true);

            }
            else
            {
                rightSkidIndex = -1;
            }
        }
        else
        {
            rightSkidIndex = -1;
        }
    }

    /// <summary>
    /// Spin is 500 degrees per unit of speed per second, for example 20 units/s gives 10000 degrees
    /// per second; wheel2 and wheel4 turn opposite to wheel1 and wheel3.
    /// </summary>
    void RotateWheels()
    {
        wheel1.transform.Rotate(-(rb.velocity.magnitude * 500) * Time.deltaTime, 0, 0);
        wheel3.transform.Rotate(-(rb.velocity.magnitude * 500) * Time.deltaTime, 0, 0);

        wheel2.transform.Rotate((rb.velocity.magnitude * 500) * Time.deltaTime, 0, 0);
        wheel4.transform.Rotate((rb.velocity.magnitude * 500) * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Waits add up, so the five particles appear at 1, 2.1, 3.3, 4.6 and 6.1 s after the coroutine
    /// starts.
    /// </summary>
    IEnumerator OnParticles()
    {
        yield return new WaitForSeconds(1f);
        particle1.SetActive(true);
        yield return new WaitForSeconds(1.1f);
        particle2.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        particle3.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        particle4.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        particle5.SetActive(true);
    }

    /// <summary>
    /// Finish zeroes thrust and makes the body kinematic so physics stops moving it, then shows
    /// completion and starts the particles.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "finish")
        {
            forwardSpeed = 0;
            rb.isKinematic = true;
            UIM.LevelModeComplete();
            StartCoroutine(OnParticles());
            skidgas.SetActive(false);
            skidgas1.SetActive(false);
        }

        // A coin adds to both counters and saves the level total at once, so the pref update does
        // not wait for level end.
        if (other.gameObject.tag == "coin")
        {
            tempcoin = tempcoin + 1;
            cointake = cointake + 1;
            Destroy(other.gameObject);
            PlayerPrefs.SetInt("coinlevel" + Level, tempcoin);
            if (SS)
            {
                SS.CoinSelectPlay();
            }
        }
        // These coins count toward this run only and are not saved to the level total.
        if (other.gameObject.tag == "coinend")
        {
            Destroy(other.gameObject);
            cointake = cointake + 1;
            if (SS)
            {
                SS.CoinSelectPlay();
            }
        }

        // Sets the level's gem flag and removes the gem after 2 s rather than at once.
        if (other.gameObject.tag == "GemObj")
        {
            levelObject.gemonoff = true;
            Destroy(other.gameObject, 2);
		}

    }
}
