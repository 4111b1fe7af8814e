/*
 * Runs the menu scene: on Start it writes first-run PlayerPrefs defaults, restores the saved car,
 * coin count and sound state, and lays out a six-car carousel so the saved car is in view. Buttons
 * play Animation clips to swap panels, slide the carousel with coroutines that move a background
 * RectTransform and move the trailing car to the far end, and apply, select or buy paint and rim
 * textures. Most state is shared through PlayerPrefs keys, where 1 means locked or unselected and
 * 2 means unlocked or selected. Buying a colour or rim takes two steps: the swatch click only
 * records whether it is affordable in IsDone and CCIndex, and the alert's OK button spends the
 * coins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 * This is Main Script for Main Menu. it manage Main Menu into this script.
 * */

namespace MSplash
{
    /// <summary>
    /// Car indexes 0 to 5 are used throughout: selectedCar, the texture and material arrays, the
    /// slider arrays and carTransform all use the same index. PlayerPrefs keys use index + 1, so
    /// car 0 is stored as "Car1...".
    /// </summary>
    public class SplashScreen : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start rather than Awake, so any script that reads it during its own Awake
        /// sees no value for this scene yet.
        /// </summary>
        public static SplashScreen instance;
        public GoogleAnalyticsV4 googlea;
        [Header ("--------------------This is for Main Menu--------------------")]
        public Animation MainMenuAnim; // MainPanel Animation Controller
        public Animation UpgradeAnim;
        public Animation PimpMycarAnim;
        public Text leaderBoardText;// Leaderboard Text
        [Tooltip("This is a SoundImage")]
        public Image SoundImage; // Sound Image
        public Sprite soundOn; // For Sound Image
        public Sprite soundOff; // For Sound Image
        public string leaderBoardId; // Google Play Game Services Achievement Id
        private GameObject goSound;// GameObject for sound
        private SoundScript SS;//Sounds Script
        public GameObject completelevelalert;

        [Header ("--------------------This is for Upgrade Menu--------------------")]
        [Header ("For Car Slider")]		
        public Transform[] carTransform;						 // Using For Cars Slider
        /// <summary>
        /// Moved by whole car widths: SetCarPosition puts it at -1100 * selectedCar, and each slide
        /// moves it by carSlideValue.
        /// </summary>
        public RectTransform carBackImage;
        public float CarSliderMinRange;
        public float CarSliderMaxRange;
        /// <summary>
        /// Distance of one carousel step. SetCarPosition and the edge updates after each slide use
        /// fixed steps of 1100, so the layout only stays aligned when this is also 1100.
        /// </summary>
        public float carSlideValue;
        /// <summary>
        /// Added to Time.deltaTime to form the Lerp factor. Vector2.Lerp clamps that factor to 1,
        /// so a value of 1 or more jumps to the target in a single frame.
        /// </summary>
        public float slideSpeed;
        /// <summary>
        /// Expects index 0 and 1 to be the two arrow buttons. Both are disabled while a slide
        /// coroutine runs.
        /// </summary>
        public Button[] LeftRightBT;
        /// <summary>
        /// X position where the car that falls off the leading edge is parked after a right slide.
        /// SetCarPosition resets it for the starting car, and each slide shifts it by 1100.
        /// </summary>
        public float carLocalPositionXRight = -1100;
        /// <summary>
        /// X position where the trailing car is parked after a left slide. It always stays 5500
        /// more than carLocalPositionXRight in SetCarPosition.
        /// </summary>
        public float carLocalPositionxLeft = 4400;
        /// <summary>
        /// Tab flags: 0 means that tab is already active. Color starts active, so mycolor is 0 and
        /// myrim is 1.
        /// </summary>
        private int myrim = 1;
        private int mycolor = 0;
        [Header ("For Car Color")]
		// For Finding Color Material and Texture
		           // For Whole Car
        [SerializeField]private Material[] CarMaterial;
        [SerializeField]private Texture[] car1texture;
        [SerializeField]private Texture[] car2texture;
        [SerializeField]private Texture[] car3texture;
        [SerializeField]private Texture[] Monstercar1texture;
        [SerializeField]private Texture[] Monstercar2texture;
        [SerializeField]private Texture[] Monstercar3texture;
		[Header("For Car Rim")]
		          // For Rims
        [SerializeField]private Material[] CarRimMat;			// For Rim Material to change color
        [SerializeField]private Texture[] car1Rimtexture;
        [SerializeField]private Texture[] car2Rimtexture;
        [SerializeField]private Texture[] car3Rimtexture;
        [SerializeField]private Texture[] Monstercar1Rimtexture;
        [SerializeField]private Texture[] Monstercar2Rimtexture;
        [SerializeField]private Texture[] Monstercar3Rimtexture;

        /// <summary>
        /// One slider panel per car. Only the panel for the current car and the current tab is
        /// meant to be active.
        /// </summary>
        [SerializeField]private GameObject[] ColorSlider;		// For Changing Slider on Back Img
        [SerializeField]private GameObject[] RimSlider;			// For Changing Slider on Back Img

        /// <summary>
        /// Holds either "Color" or "Rim". It is concatenated directly into PlayerPrefs keys, so its
        /// spelling must match the keys written in SetPlayerPrefs.
        /// </summary>
        [SerializeField]private string MenuSelect;				// For Selecting Color or Wheel
        /// <summary>
        /// Tracks which slider panel is shown. It wraps 0 to 5 in step with SelectedCar and is only
        /// updated when a slide finishes.
        /// </summary>
        private int sliderIndex;
        /// <summary>
        /// Cached copy of PlayerPrefs "SelectedCar"; the coroutines re-read it when a slide ends.
        /// </summary>
        private int selectedCar = 0;

        [SerializeField] private Image ColorPickerImage;		// Image
        [SerializeField] private Image WheelRimImage;
		[Header("For Coin Management")]
        [SerializeField] private GameObject InAppAlert;
        [SerializeField] private GameObject NotEnoughAlert; 	// It will Auto On/Off after buy check
        [SerializeField] private GameObject FirstUnlockAlert; 	// It will Auto On/Off after buy check
        [SerializeField] private GameObject FirstUnlockColorAlert; 	// It will Auto On/Off after buy check
        [SerializeField] private GameObject FirstUnlockRimAlert; 	// It will Auto On/Off after buy check
        [SerializeField] public  Text       MainCoinText;		// Check Coin Count

        [SerializeField] private GameObject CarLockImage; 		// For Showing Lock Image or Unlock anywhere
        [SerializeField] private GameObject CarBuyImage; 		// For Showing Buy or selected Image
        [SerializeField] private Text CarBuyText;

		/// <summary>
		/// Car2Price to Car6Price belong to car indexes 1 to 5. Car 0 has no price and is never
		/// locked.
		/// </summary>
		[SerializeField][Header("Car Price")]
        private int Car2Price; 									// Price for Car
        [SerializeField] private int Car3Price;
        [SerializeField] private int Car4Price;
        [SerializeField] private int Car5Price;
        [SerializeField] private int Car6Price;
        /// <summary>
        /// Read by ColorPurchase at index CC - 1.
        /// </summary>
        [SerializeField][Header("Color Price")]
        private int[] ColorPrice;								// Price Array for All Color

        [SerializeField][Header("Rim Price")]
        private int[] RimPrice; 								// Price Array for Rim Color

        /// <summary>
        /// Refilled by tag "Lock" in ColorLockImageDisplay, and used as the lock row for whichever
        /// tab is open.
        /// </summary>
        [SerializeField] private GameObject[] CarColorLock; 	// Lock for Color
        [SerializeField] private GameObject[] CarColorSelected; // For Color on Back Panel.

        /// <summary>
        /// IsDone and CCIndex carry the affordability check from ColorPurchase or RimPurchase to
        /// the matching OK handler. Both are cleared after the OK handler runs.
        /// </summary>
        private bool IsDone; 									// Check For Buying Complete or not
        private int CCIndex;
        [Header("For Facebook")]
        public GameObject FacebookPanel; 						// for Facebook Loading

        /// <summary>
        /// Set to true as soon as a connect request is sent, not when the connection succeeds.
        /// </summary>
        bool GameCenterInit = false;							// For LeaderBoard
        /// <summary>
        /// Once true, billing is not initialised again by the buy buttons. Until then, the first
        /// press of any store button only initialises billing.
        /// </summary>
        bool inappstart=false;

        #region PlayerPrefsSet
		// Set Main Player Prefs for First time Game Install
		void SetPlayerPrefs(){
			
				// A missing key reads as 0, so the defaults are written once per install. The
				// marker is set to 123 at the end, and any non-zero value skips this block.
				if(PlayerPrefs.GetInt("SetLockPrafbs")==0){
					// Cars 2 to 6 start locked (value 1). Car 1 has no lock key, so it reads as 0
					// and is never treated as locked.
					PlayerPrefs.SetInt("CRLockCar2",1);
					PlayerPrefs.SetInt("CRLockCar3",1);
					PlayerPrefs.SetInt("CRLockCar4",1);
					PlayerPrefs.SetInt("CRLockCar5",1);
					PlayerPrefs.SetInt("CRLockCar6",1);
					for (int i=1;i<=6;i++) {
						for (int j=1;j<=4;j++) {
							// Swatch 1 of every car starts owned and selected (2), and swatches 2
							// to 4 start locked and unselected (1). For example, car 3 gets
							// Car3_Color1 = 2 and Car3_Color2..4 = 1.
							if(j==1){
								PlayerPrefs.SetInt("Car"+i+"_Color"+j,2);
								PlayerPrefs.SetInt("Car"+i+"_Rim"+j,2);
								PlayerPrefs.SetInt("SelectedCar"+i+"Color"+j,2);
								PlayerPrefs.SetInt("SelectedCar"+i+"Rim"+j,2);
							}else{
								PlayerPrefs.SetInt("Car"+i+"_Color"+j,1);
								PlayerPrefs.SetInt("Car"+i+"_Rim"+j,1);
								PlayerPrefs.SetInt("SelectedCar"+i+"Color"+j,1);
								PlayerPrefs.SetInt("SelectedCar"+i+"Rim"+j,1);
							}
						}
					}
					// Resets each shared material to its first texture. The materials are shared,
					// so every renderer that uses them also goes back to the default paint and
					// rims.
					CarMaterial[0].mainTexture = car1texture[0];
					CarMaterial[1].mainTexture = car2texture[0];
					CarMaterial[2].mainTexture = car3texture[0];
					CarMaterial[3].mainTexture = Monstercar1texture[0];
					CarMaterial[4].mainTexture = Monstercar2texture[0];
					CarMaterial[5].mainTexture = Monstercar3texture[0];

					CarRimMat[0].mainTexture = car1Rimtexture[0];
					CarRimMat[1].mainTexture = car2Rimtexture[0];
					CarRimMat[2].mainTexture = car3Rimtexture[0];
					CarRimMat[3].mainTexture = Monstercar1Rimtexture[0];
					CarRimMat[4].mainTexture = Monstercar2Rimtexture[0];
					CarRimMat[5].mainTexture = Monstercar3Rimtexture[0];
					// Written last, so if any earlier line throws, the whole block runs again on
					// the next Start.
					PlayerPrefs.SetInt("SetLockPrafbs",123);
				}
		}
        #endregion
        #region Main Menu
		// Awake for Fast Speed Frames
        void Awake(){
            // Raises the frame rate cap used by the engine for all scenes after this one.
            Application.targetFrameRate = 200 ;
        }
		// Start
		void Start () {
            // Hidden on start, and shown only by Coin_Click.
            FacebookPanel.SetActive(false);
            // Looked up by name; if the object or component is missing, no analytics session is
            // started.
            GameObject analytics = GameObject.Find("GAv4");
            if (analytics != null)
            {
                GoogleAnalyticsV4 GAv4 = analytics.GetComponent<GoogleAnalyticsV4>();
                if (GAv4 != null)
                    GAv4.StartSession();
            }
            // Index 0 is the first entry in the project's quality level list.
            QualitySettings.SetQualityLevel(0);	// For Game Quality
			// Must be normal speed, because the Invoke below and the slide lerps both use scaled
			// time.
			Time.timeScale = 1.0f;				// For Game Play
			// The banner is shown one second later, through Adstart.
			Invoke("Adstart",1.0f);				// For Checking Ad
			PlayerPrefs.SetInt("HandAnimation", 0); // Hand Animation on BackPanel

			// Set before the rest of the setup below, so handlers that fire during the first frame
			// can reach this instance.
			instance = this;
            MenuSelect = "Color";
            // Must be read before SetCarPosition, CarLockImageDisplay and the slider activation,
            // because all three branch on selectedCar.
            selectedCar = PlayerPrefs.GetInt("SelectedCar");
			SetPlayerPrefs();							// Set Player Prefs
			MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString(); 	// Get Coin count
            CarLockImageDisplay(); 						// Display Car Lock Image On Main Menu
            SetCarPosition();							// Set Car Position according Selected Car
            // The colour tab is the default (MenuSelect was set to "Color" above), so the colour
            // slider is activated here.
            ColorSlider[selectedCar].SetActive(true);	// Active Slider Image
            sliderIndex = selectedCar;
            // SS stays null when no BGSound object exists. Only the handlers that check for null
            // cope with that.
            goSound = GameObject.Find("BGSound");
			if (goSound != null) {
				SS = goSound.GetComponent<SoundScript> ();
			}				// Find Sound GameObject
			SoundCheck();								// Check for Sound On/Off
            ColorLockImageDisplay(MenuSelect);			// Check Color Lock Image Display
            ColorRimSelectedDisplay(MenuSelect);		// Check Color Select Image Display
		}
		// AdStart for Check Video Ad And Adds file for Game Add event
		void Adstart(){
			
			// Finds the ad object by name and shows a banner. It does nothing if the object or its
			// component is missing.
			GameObject go = GameObject.Find("Add");
			if (go != null) {
				myhezap check = go.GetComponent<myhezap> ();
				if (check != null) {
					check.BannerShow ();
				}
			}
		}
		#endregion
        #region Extra

		// Update for Check Quit Application check.
        void Update()
        {
            // On Android, the Escape key is the back button. Each press creates a new confirmation
            // dialog.
            if (Input.GetKeyUp(KeyCode.Escape)) //input check is next
            {
                AndroidDialog dialog =AndroidDialog.Create("Quit App", "Are you sure you want to quit CrazyRoad! ?", "Yes", "No");
                dialog.ActionComplete += OnBackPressed;
            }
        }
		// Dialog Event
        void OnBackPressed(AndroidDialogResult result)
        {
            // Only YES quits; NO just leaves the dialog closed.
            switch (result)
            {
                case AndroidDialogResult.YES:
                    Application.Quit();
                    break;
                case AndroidDialogResult.NO:
                    break;

            }

        }
		// This Set Camera position according to Car selection because Ui Canvas and Car Have Difference.
        void SetCarPosition()
        {
			// The background shifts by -1100 per car index, so the car at local x = 1100 *
			// selectedCar sits in view. The cars that would be off the left end are moved past car
			// 5 so the ring continues. For selectedCar 2, the background goes to -2200 and car 0
			// moves to 6600, after car 5 at 5500. The edges become 6600 on the left and 1100 on
			// the right, so the next left slide parks a car at 7700. Case 0 moves only car 5, to
			// -1100, and relies on the scene positions of the other cars. Values outside 0 to 5
			// change nothing.
			int selectedcarmain=PlayerPrefs.GetInt("SelectedCarMain"); // For Collecting Final Selected Car, The Upgrade Car will save in the SelectedCarMain
			if (selectedCar == 0) {
				carBackImage.anchoredPosition = new Vector2 (0, 0);
				carTransform [5].localPosition = new Vector3(carLocalPositionXRight, carTransform[5].localPosition.y,carTransform[5].localPosition.z);

			}else if(selectedCar==1){
				carBackImage.anchoredPosition = new Vector2(-1100, 0);

				carTransform[0].localPosition = new Vector3(0, carTransform[0].localPosition.y,carTransform[0].localPosition.z);
				carTransform[1].localPosition = new Vector3(1100, carTransform[1].localPosition.y,carTransform[1].localPosition.z);
				carTransform[2].localPosition = new Vector3(2200, carTransform[2].localPosition.y,carTransform[2].localPosition.z);
				carTransform[3].localPosition = new Vector3(3300, carTransform[3].localPosition.y,carTransform[3].localPosition.z);
				carTransform[4].localPosition = new Vector3(4400, carTransform[4].localPosition.y,carTransform[4].localPosition.z);
				carTransform[5].localPosition = new Vector3(5500, carTransform[5].localPosition.y,carTransform[5].localPosition.z);
				carLocalPositionxLeft = 5500;
				carLocalPositionXRight = 0;
			}else if(selectedCar==2){
                carBackImage.anchoredPosition = new Vector2(-2200, 0);

                carTransform[0].localPosition = new Vector3(6600, carTransform[0].localPosition.y,carTransform[0].localPosition.z);
				carTransform[1].localPosition = new Vector3(1100, carTransform[1].localPosition.y,carTransform[1].localPosition.z);
				carTransform[2].localPosition = new Vector3(2200, carTransform[2].localPosition.y,carTransform[2].localPosition.z);
				carTransform[3].localPosition = new Vector3(3300, carTransform[3].localPosition.y,carTransform[3].localPosition.z);
				carTransform[4].localPosition = new Vector3(4400, carTransform[4].localPosition.y,carTransform[4].localPosition.z);
				carTransform[5].localPosition = new Vector3(5500, carTransform[5].localPosition.y,carTransform[5].localPosition.z);
				carLocalPositionxLeft = 6600;
				carLocalPositionXRight = 1100;
			}else if(selectedCar==3){
                carBackImage.anchoredPosition = new Vector2(-3300, 0);

                carTransform[0].localPosition = new Vector3(6600, carTransform[0].localPosition.y,carTransform[0].localPosition.z);
				carTransform[1].localPosition = new Vector3(7700, carTransform[1].localPosition.y,carTransform[1].localPosition.z);
				carTransform[2].localPosition = new Vector3(2200, carTransform[2].localPosition.y,carTransform[2].localPosition.z);
				carTransform[3].localPosition = new Vector3(3300, carTransform[3].localPosition.y,carTransform[3].localPosition.z);
				carTransform[4].localPosition = new Vector3(4400, carTransform[4].localPosition.y,carTransform[4].localPosition.z);
				carTransform[5].localPosition = new Vector3(5500, carTransform[5].localPosition.y,carTransform[5].localPosition.z);
				carLocalPositionxLeft = 7700;
				carLocalPositionXRight = 2200;
			}else if(selectedCar==4){
                carBackImage.anchoredPosition = new Vector2(-4400, 0);

                carTransform[0].localPosition = new Vector3(6600, carTransform[0].localPosition.y,carTransform[0].localPosition.z);
				carTransform[1].localPosition = new Vector3(7700, carTransform[1].localPosition.y,carTransform[1].localPosition.z);
				carTransform[2].localPosition = new Vector3(8800, carTransform[2].localPosition.y,carTransform[2].localPosition.z);
				carTransform[3].localPosition = new Vector3(3300, carTransform[3].localPosition.y,carTransform[3].localPosition.z);
				carTransform[4].localPosition = new Vector3(4400, carTransform[4].localPosition.y,carTransform[4].localPosition.z);
				carTransform[5].localPosition = new Vector3(5500, carTransform[5].localPosition.y,carTransform[5].localPosition.z);
				carLocalPositionxLeft = 8800;
				carLocalPositionXRight = 3300;
			}else if(selectedCar==5){
                carBackImage.anchoredPosition = new Vector2(-5500, 0);

                carTransform[0].localPosition = new Vector3(6600, carTransform[0].localPosition.y,carTransform[0].localPosition.z);
				carTransform[1].localPosition = new Vector3(7700, carTransform[1].localPosition.y,carTransform[1].localPosition.z);
				carTransform[2].localPosition = new Vector3(8800, carTransform[2].localPosition.y,carTransform[2].localPosition.z);
				carTransform[3].localPosition = new Vector3(9900, carTransform[3].localPosition.y,carTransform[3].localPosition.z);
				carTransform[4].localPosition = new Vector3(4400, carTransform[4].localPosition.y,carTransform[4].localPosition.z);
				carTransform[5].localPosition = new Vector3(5500, carTransform[5].localPosition.y,carTransform[5].localPosition.z);
				carLocalPositionxLeft = 9900;
				carLocalPositionXRight = 4400;
			}
        }
        #endregion
        #region LeaderBoard

		// LeaderBoardConect
		void LBConnect(){
			// Sends a connect request to Google Play Game Services and marks the connection as
			// started.
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect ();
			GameCenterInit = true;
		}
		// LeaderBoard Click
		public void ShowLeaderBoard(){
            // The first press only connects; a later press opens the achievements UI. Unlike most
            // other handlers, SS is not null-checked here.
            SS.playClickSound();
			if (GameCenterInit) {
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
             
			} else {
				LBConnect ();
			}
		}

        #endregion
        #region Sound

		// Check wheather the Sound is on or off and display image value
        void SoundCheck()
        {

            // A missing key reads as 0, so sound is on by default; 1 means off. The second audio
            // source is stopped in both branches.
            if (PlayerPrefs.GetInt("Drift_Car_Sound") == 0)
            {
                SoundImage.sprite = soundOn;
                if (SS != null)
                {

                    SS.playBGSound();
                    SS.stopPASound();
                }
            }
            else
            {
                SoundImage.sprite = soundOff;
                if (SS != null)
                {
                    SS.stopBGSound();
                    SS.stopPASound();
                }
            }
        }
		// Sound Click
		public void SoundOnOffClick()
        {
             // The click sound plays before the toggle, so it is heard even when sound is being
             // turned off.
             if(SS!=null)
            {
                SS.playClickSound();
            }
            if (PlayerPrefs.GetInt("Drift_Car_Sound") == 0)
            {
               
                PlayerPrefs.SetInt("Drift_Car_Sound", 1);
                SoundImage.sprite = soundOff;


                if (SS != null)
                {
                    SS.stopBGSound();
                }
            }
            else
            {
                PlayerPrefs.SetInt("Drift_Car_Sound", 0);
                SoundImage.sprite = soundOn;
                if (SS != null)
                {
                    SS.playBGSound();
                }
            }
        }

        #endregion
        #region UpgradeMenu
        // Play Button CLick
        public void PlayClick()
        {
            // PlayClick and UpgradeClick differ only in the main-menu clip. Each clip name must
            // exist on its Animation component, or Play does nothing.
            MainMenuAnim.Play("MainMenuIn");
            UpgradeAnim.Play("UpgradeIn");
            if (SS != null)
            {
                 SS.playClickSound();
            }
        }
		// Upgrade Click
		public void UpgradeClick()
        {
            // Plays the same Upgrade-panel clip as PlayClick, but a different main-menu clip.
            MainMenuAnim.Play("MainMenuOut");
            UpgradeAnim.Play("UpgradeIn");
            if (SS != null)
            {
                 SS.playClickSound();
            }
        }
		// Upgrade Back Click
		public void UpgradeBackClick()
        {
            // The only navigation handler here that plays no click sound.
            MainMenuAnim.Play("MainMenuIn");
            UpgradeAnim.Play("upgradeOut");
        }
		// Upgrade Back Again on Level or Endless Selection.
		public void Back_Click()
        {
            // Uses a separate main-menu clip from UpgradeBackClick.
            MainMenuAnim.Play("MainMenuModeBack");
            UpgradeAnim.Play("upgradeOut");
            SS.playClickSound();
        }

        /// <summary>
        /// PimpMycarAnim opens over the main menu. backAnimationMethod plays the reverse pair of
        /// clips.
        /// </summary>
        public void pimpMyCarClick()
        {
            SS.playClickSound();
			MainMenuAnim.Play ("MainMenuDown");
            PimpMycarAnim.Play("PimpCarIn");
        }

        /// <summary>
        /// Shared by pimpMyCarBackClick. It plays the click sound and the reverse clips of
        /// pimpMyCarClick.
        /// </summary>
        private void backAnimationMethod()
        {
            SS.playClickSound();
            MainMenuAnim.Play ("MainMenuDownUp");
			PimpMycarAnim.Play ("PimpCarOut");
        }

        /// <summary>
        /// Closes the car customisation panel through backAnimationMethod.
        /// </summary>
        public void pimpMyCarBackClick()
        {
            backAnimationMethod();
        }
        #endregion
        #region ModeSelection
		// Level Mode Selection
		public void LevelMode_Click()
        {
            // SceneManager.LoadScene finishes at the end of the frame, so the ModeSelect value
            // written on the next line is already saved when the new scene starts.
            if (SS != null)
            {
                 SS.playClickSound();
            }
            SceneManager.LoadScene("Level");
            PlayerPrefs.SetInt("ModeSelect", 0);
        }
		// Endless Mode Selection
		public void EndlessMode_Click()
        {
            // Same flow as LevelMode_Click, with ModeSelect 1.
            if (SS != null)
            {
                 SS.playClickSound();
            }
            SceneManager.LoadScene("Game");
            PlayerPrefs.SetInt("ModeSelect", 1);
        }
		// Level Complete Alert Ok Click for Checking Player level
		public void CompleteLevelAlertOkClick()
        {
            // Only hides the alert; it changes no saved values.
            completelevelalert.SetActive(false);
        }
        #endregion
		#region For Car Selection
		// Left Select Car
		public void LeftSelectCar()
		{
            // "Left" moves to the next index and wraps 5 to 0, which slides the background further
            // left. The chosen car becomes SelectedCarMain only if it is unlocked (CRLockCar value
            // 2), or if it is car 0, which has no lock. For example, moving from 5 lands on 0,
            // which is always saved as the main car.
            SS.playClickSound();
			if (PlayerPrefs.GetInt ("SelectedCar") == 5) {
				PlayerPrefs.SetInt ("SelectedCar", 0);
			} else {
				PlayerPrefs.SetInt ("SelectedCar", PlayerPrefs.GetInt ("SelectedCar") + 1);
			}

			selectedCar = PlayerPrefs.GetInt ("SelectedCar");
			if (selectedCar == 0) {
				PlayerPrefs.SetInt ("SelectedCarMain", selectedCar);
			} else {
				if (PlayerPrefs.GetInt("CRLockCar" + (selectedCar + 1)) == 2) {
					PlayerPrefs.SetInt ("SelectedCarMain", selectedCar);
				}
			}
			CarLockImageDisplay ();
			// Started by name so the coroutine can stop itself with
			// StopCoroutine("carLeftSlider"). Both arrows are disabled until it finishes, so
			// slides cannot overlap.
			StartCoroutine ("carLeftSlider");
			LeftRightBT [0].interactable = false;
			LeftRightBT [1].interactable = false;
		}
		// Right Select Car
		public void RightSelectCar(){
            // Mirror of LeftSelectCar: moves to the previous index and wraps 0 to 5, with the same
            // unlock rule for SelectedCarMain.
            SS.playClickSound();
			if (PlayerPrefs.GetInt ("SelectedCar") == 0) {
				PlayerPrefs.SetInt ("SelectedCar", 5);
			} else {
				PlayerPrefs.SetInt ("SelectedCar", PlayerPrefs.GetInt ("SelectedCar") - 1);
			}

			selectedCar = PlayerPrefs.GetInt ("SelectedCar");
			if (selectedCar == 0) {
				PlayerPrefs.SetInt ("SelectedCarMain", selectedCar);
			} else {
				if (PlayerPrefs.GetInt ("CRLockCar" + (selectedCar + 1)) == 2) {
					PlayerPrefs.SetInt ("SelectedCarMain", selectedCar);
				}
			}
			CarLockImageDisplay ();
			StartCoroutine ("carRightSlider");
			LeftRightBT [0].interactable = false;
			LeftRightBT [1].interactable = false;
		}
		// For Car Slider
		IEnumerator carLeftSlider(){
			
			// The target is fixed once from the starting position, one carSlideValue further left.
			Vector2 toPosition = new Vector2(carBackImage.anchoredPosition.x - carSlideValue,carBackImage.anchoredPosition.y);
			yield return new WaitForSeconds (0);
			while (true) {
				// WaitForSeconds(0) hands control back for about one frame, so the lerp advances
				// once per frame.
				yield return new WaitForSeconds (0);
				carBackImage.anchoredPosition = Vector2.Lerp (carBackImage.anchoredPosition, toPosition, Time.deltaTime +slideSpeed);
				// Lerp only approaches its target, so the loop snaps once it is within 1 unit.
				if(carBackImage.anchoredPosition.x<= toPosition.x+1){
					Debug.Log ("CallLeft");
					carBackImage.anchoredPosition = toPosition;
					// Stopping itself by name takes effect at the next yield, so the rest of this
					// block still runs once.
					StopCoroutine ("carLeftSlider");
					LeftRightBT [0].interactable = true;
					LeftRightBT [1].interactable = true;
					if (MenuSelect == "Color") {
						ColorSlider [sliderIndex].SetActive (false);
					}
                    if (MenuSelect == "Rim")
                    {
						RimSlider [sliderIndex].SetActive (false);
					}
					if (sliderIndex == 5) {
						sliderIndex = 0;
					} else {
						sliderIndex = sliderIndex + 1;
					}

					// Both edges move one car width to the right. The car two places behind the
					// new one goes to the left edge. From car 1 (edges 5500 and 0) to car 2, the
					// edges become 6600 and 1100, and car 0 moves to 6600, which matches
					// SetCarPosition for car 2.
					carLocalPositionxLeft = carLocalPositionxLeft + 1100;
					carLocalPositionXRight = carLocalPositionXRight + 1100;
					selectedCar=PlayerPrefs.GetInt ("SelectedCar");
					if (selectedCar == 1) {
						carTransform [5].localPosition = new Vector3 (carLocalPositionxLeft, carTransform [5].localPosition.y, carTransform [5].localPosition.z);
					}else if(selectedCar==2){
						carTransform [0].localPosition = new Vector3 (carLocalPositionxLeft, carTransform [0].localPosition.y, carTransform [0].localPosition.z);
					}else if(selectedCar==3){
						carTransform [1].localPosition = new Vector3 (carLocalPositionxLeft, carTransform [1].localPosition.y, carTransform [1].localPosition.z);
					}else if(selectedCar==4){
						carTransform [2].localPosition = new Vector3 (carLocalPositionxLeft, carTransform [2].localPosition.y, carTransform [2].localPosition.z);
					}else if(selectedCar==5){
						carTransform [3].localPosition = new Vector3 (carLocalPositionxLeft, carTransform [3].localPosition.y, carTransform [3].localPosition.z);
					}else if(selectedCar==0){
						carTransform [4].localPosition = new Vector3 (carLocalPositionxLeft, carTransform [4].localPosition.y, carTransform [4].localPosition.z);
					}

					if (MenuSelect == "Color") {
						ColorSlider [sliderIndex].SetActive (true);
					}
                    if (MenuSelect == "Rim")
                    {
						RimSlider [sliderIndex].SetActive (true);
					}

					// Refreshes the locks and the selection marker for the car now in view, on the
					// tab that is open.
					ColorLockImageDisplay(MenuSelect);
                    ColorRimSelectedDisplay(MenuSelect);
				}
			}
		}

		/// <summary>
		/// Mirror of carLeftSlider: the target is one carSlideValue to the right, and it snaps
		/// within 1 unit.
		/// </summary>
		IEnumerator carRightSlider()
		{
			yield return new WaitForSeconds (0);
			Vector2 toPosition = new Vector2(carBackImage.anchoredPosition.x + carSlideValue,carBackImage.anchoredPosition.y);
			yield return new WaitForSeconds (0);
			while (true) {
				yield return new WaitForSeconds (0);
				carBackImage.anchoredPosition = Vector2.Lerp (carBackImage.anchoredPosition, toPosition, Time.deltaTime + slideSpeed);
				if(carBackImage.anchoredPosition.x>= toPosition.x-1){
					Debug.Log ("CallRight");
					carBackImage.anchoredPosition = toPosition;
					StopCoroutine ("carRightSlider");
					LeftRightBT [0].interactable = true;
					LeftRightBT [1].interactable = true;
					if (MenuSelect == "Color") {
						ColorSlider [sliderIndex].SetActive (false);
					}
                    if (MenuSelect == "Rim")
                    {
						RimSlider [sliderIndex].SetActive (false);
					}
					if (sliderIndex == 0) {
						sliderIndex = 5;
					} else {
						sliderIndex = sliderIndex - 1;
					}
					// Both edges move one car width left, and the car two places ahead goes to the
					// right edge. From car 2 (edges 6600 and 1100) to car 1, the edges become 5500
					// and 0, and car 0 moves to 0, which matches SetCarPosition for car 1.
					carLocalPositionxLeft = carLocalPositionxLeft - 1100;
					carLocalPositionXRight = carLocalPositionXRight - 1100;
					selectedCar=PlayerPrefs.GetInt ("SelectedCar");
					if (selectedCar == 5) {
						carTransform [4].localPosition = new Vector3 (carLocalPositionXRight, carTransform [4].localPosition.y, carTransform [4].localPosition.z);
					}else if(selectedCar==4){
						carTransform [3].localPosition = new Vector3 (carLocalPositionXRight, carTransform [3].localPosition.y, carTransform [3].localPosition.z);
					}else if(selectedCar==3){
						carTransform [2].localPosition = new Vector3 (carLocalPositionXRight, carTransform [2].localPosition.y, carTransform [2].localPosition.z);
					}else if(selectedCar==2){
						carTransform [1].localPosition = new Vector3 (carLocalPositionXRight, carTransform [1].localPosition.y, carTransform [1].localPosition.z);
					}else if(selectedCar==1){
						carTransform [0].localPosition = new Vector3 (carLocalPositionXRight, carTransform [0].localPosition.y, carTransform [0].localPosition.z);
					}else if(selectedCar==0){
						carTransform [5].localPosition = new Vector3 (carLocalPositionXRight, carTransform [5].localPosition.y, carTransform [5].localPosition.z);
					}

					if (MenuSelect == "Color") {
						ColorSlider [sliderIndex].SetActive (true);
					}
                    if (MenuSelect == "Rim")
                    {
						RimSlider [sliderIndex].SetActive (true);
					}
					ColorLockImageDisplay(MenuSelect);
					ColorRimSelectedDisplay(MenuSelect);
				}
			}
		}
		
		// Car Color & Wheel Paint Method
		public bool CheckColorLock(int SelectCar,int CC){
			// CC is 0-based and keys are 1-based. Car 0 with CC 2 reads "Car1_Color3". Only value
			// 2 counts as owned.
			if (PlayerPrefs.GetInt ("Car"+(SelectCar+1) + "_Color" + (CC+1)) == 2) {
				return true;
			} else {
				return false;
			}
		}
		// For Car Color
		public void CarColorClick(int CC){
			
			// A locked car (value 1) ignores swatch clicks silently. Car 0 has no lock key, reads
			// 0, and is never blocked.
			if (PlayerPrefs.GetInt ("CRLockCar" + (selectedCar + 1)) == 1) {
                return;
            }
            SS.playClickSound();
			if (CheckColorLock (selectedCar, CC)) {
				// Saves the applied swatch under "CarNColor", with no underscore and a 0-based
				// value. This is separate from the "CarN_ColorM" ownership flags.
				PlayerPrefs.SetInt ("Car" + (selectedCar+1) + "Color",CC);
				if(selectedCar==0){
					CarMaterial [selectedCar].mainTexture = car1texture [CC];
					}else if(selectedCar==1){
					CarMaterial [selectedCar].mainTexture = car2texture [CC];
				}else if(selectedCar==2){
					CarMaterial [selectedCar].mainTexture = car3texture [CC];
				}else if(selectedCar==3){
					CarMaterial [selectedCar].mainTexture = Monstercar1texture [CC];
				}else if(selectedCar==4){
					CarMaterial [selectedCar].mainTexture = Monstercar2texture [CC];
				}else if(selectedCar==5){
					CarMaterial [selectedCar].mainTexture = Monstercar3texture [CC];
				}
				ColorRimSelectedOnlyDisplay (MenuSelect, CC);
			} else {
				FirstUnlockColorAlert.SetActive(true);
				ColorPurchase (CC);
			}
		}
		// For Car Rim
		public bool CheckRimLock(int SelectCar,int CC){
			// Same key layout as CheckColorLock, using "_Rim". For example, "Car2_Rim4" for car 1
			// with CC 3.
			if (PlayerPrefs.GetInt ("Car"+(SelectCar+1) + "_Rim" + (CC+1)) == 2) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Same flow as CarColorClick, but for the shared rim materials and the "CarNRim" key.
		/// </summary>
		public void CarRimClick(int CC){
			
			if (PlayerPrefs.GetInt ("CRLockCar" + (selectedCar + 1)) == 1) {
                return;
            }
            SS.playClickSound();
			if (CheckRimLock (selectedCar, CC)) {
				PlayerPrefs.SetInt ("Car" + (selectedCar+1) + "Rim",CC);
				if(selectedCar==0){
					CarRimMat [selectedCar].mainTexture = car1Rimtexture [CC];
				}else if(selectedCar==1){
					CarRimMat [selectedCar].mainTexture = car2Rimtexture [CC];
				}else if(selectedCar==2){
					CarRimMat [selectedCar].mainTexture = car3Rimtexture [CC];
				}else if(selectedCar==3){
					CarRimMat [selectedCar].mainTexture = Monstercar1Rimtexture [CC];
				}else if(selectedCar==4){
					CarRimMat [selectedCar].mainTexture = Monstercar2Rimtexture [CC];
				}else if(selectedCar==5){
					CarRimMat [selectedCar].mainTexture = Monstercar3Rimtexture [CC];
				}
				ColorRimSelectedOnlyDisplay (MenuSelect, CC);
			} else {
				FirstUnlockRimAlert.SetActive(true);
				RimPurchase (CC);
			}
		}
		#endregion
		#region Upgrade Handling

		// Color Click for Under Under Upgrade To Paint
		public void ColorChangeClick(){
            // Returns early when the colour tab is already active (mycolor 0). Alpha 100 dims the
            // inactive tab icon.
            SS.playClickSound();
			if (mycolor == 0) {
				return;
			}
			myrim = 1;
			mycolor = 0;
			MenuSelect = "Color";
			Debug.Log ("Color Picker");
            ColorPickerImage.color=new Color32(255, 255, 255, 255);
            WheelRimImage.color =new Color32(255, 255, 255, 100);
			foreach (GameObject go in RimSlider) {
				go.SetActive (false);
			}
			ColorSlider [selectedCar].SetActive (true);
			ColorLockImageDisplay(MenuSelect);
			ColorRimSelectedDisplay (MenuSelect);
		}
		// Rim Click for Upgrade
		public void WheelRimChangeClick(){
            // Mirror of ColorChangeClick. It hides every colour slider, shows the rim slider of
            // the current car, and switches the keys to "Rim".
            SS.playClickSound();
			if (myrim == 0) {
				return;
			}
			mycolor = 1;
			myrim = 0;
			MenuSelect = "Rim";
			Debug.Log ("Rim Picker");
            ColorPickerImage.color = new Color32(255, 255, 255, 100);
            WheelRimImage.color = new Color32(255, 255, 255, 255);
			foreach (GameObject go in ColorSlider) {
				go.SetActive (false);
			}
			RimSlider [selectedCar].SetActive (true);
			ColorLockImageDisplay(MenuSelect);
            ColorRimSelectedDisplay(MenuSelect);
		}
		#region CarDisplay Set
		// Count Car Buy
		public void CarLockImageDisplay(){
			// Car 0 never shows a lock. Cars 1 to 5 show the lock and their price only while their
			// CRLockCar key is 1; any other value hides them.
			if (selectedCar == 0) {
				CarLockImage.SetActive (false);
				CarBuyImage.SetActive (false);
			} else if (selectedCar == 1) {
				if (PlayerPrefs.GetInt ("CRLockCar2") == 1) {
					CarLockImage.SetActive (true);
					CarBuyImage.SetActive (true);
					CarBuyText.text = Car2Price.ToString();
				} else {
					CarLockImage.SetActive (false);
					CarBuyImage.SetActive (false);
				}
			} else if (selectedCar == 2) {
				if (PlayerPrefs.GetInt ("CRLockCar3") == 1) {
					CarLockImage.SetActive (true);
					CarBuyImage.SetActive (true);
					CarBuyText.text = Car3Price.ToString();
				} else {
					CarLockImage.SetActive (false);
					CarBuyImage.SetActive (false);
				}
			} else if (selectedCar == 3) {
				if (PlayerPrefs.GetInt ("CRLockCar4") == 1) {
					CarLockImage.SetActive (true);
					CarBuyImage.SetActive (true);
					CarBuyText.text = Car4Price.ToString();
				} else {
					CarLockImage.SetActive (false);
					CarBuyImage.SetActive (false);
				}
			} else if (selectedCar == 4) {
				if (PlayerPrefs.GetInt ("CRLockCar5") == 1) {
					CarLockImage.SetActive (true);
					CarBuyImage.SetActive (true);
					CarBuyText.text = Car5Price.ToString();
				} else {
					CarLockImage.SetActive (false);
					CarBuyImage.SetActive (false);
				}
			} else if (selectedCar == 5) {
				if (PlayerPrefs.GetInt ("CRLockCar6") == 1) {
					CarLockImage.SetActive (true);
					CarBuyImage.SetActive (true);
					CarBuyText.text = Car6Price.ToString();
				} else {
					CarLockImage.SetActive (false);
					CarBuyImage.SetActive (false);
				}
			}
		}

		// For Car Color and Rim Lock dispaly
		public void ColorLockImageDisplay(string menuSelect){

			// Only the loop pass where i equals selectedCar + 1 does anything. Hidden locks are
			// re-enabled first, because FindGameObjectsWithTag only returns active objects;
			// without that, the list would shrink after each refresh. At least four objects tagged
			// "Lock" are needed. A key value of 1 shows the lock, for example "Car3_Rim2" for car
			// 2 on the rim tab.
			for (int i = 1; i <= 6; i++) {
				if (selectedCar == i - 1) {
					foreach (GameObject go in CarColorLock) {
						go.SetActive (true);
					}
					CarColorLock = GameObject.FindGameObjectsWithTag ("Lock");
					for (int j = 1; j <= 4; j++) {
						if (PlayerPrefs.GetInt ("Car" + i + "_" + menuSelect + j) == 1) {
							CarColorLock [j - 1].SetActive (true);
						} else {
							CarColorLock [j - 1].SetActive (false);
						}
					}
				}
			}
        }
		// For Color and Rim Selected Display on Ui.
        public void ColorRimSelectedDisplay(string menuSelect)
        {

            // Re-enables the markers before searching, for the same reason as the lock list.
            // Markers follow the "SelectedCarN" + menu + index keys, and a value of 2 is shown.
            foreach (GameObject go in CarColorSelected)
            {
                go.SetActive(true);
            }
            CarColorSelected = GameObject.FindGameObjectsWithTag("Selected");
            for (int k = 1; k <= CarColorSelected.Length; k++)
            {
                if (PlayerPrefs.GetInt("SelectedCar" + (selectedCar + 1) + menuSelect + k) == 2)
                {
                    CarColorSelected[k - 1].SetActive(true);
                }
                else
                {
                    CarColorSelected[k - 1].SetActive(false);
                }
            }
        }

		// For Color And Rim Seleced Image on Ui
        public void ColorRimSelectedOnlyDisplay(string menuSelect, int CC)
        {

            // Makes exactly one swatch selected for this car and tab. With CC 2 and four markers,
            // key 3 gets 2 and keys 1, 2 and 4 get 1. It then redraws the marker list from the
            // last refresh without searching again.
            for (int i = 1; i <= CarColorSelected.Length; i++)
            {
                if (i == (CC + 1))
                {
                    PlayerPrefs.SetInt("SelectedCar" + (selectedCar + 1) + menuSelect + i, 2);
                }
                else
                {
                    PlayerPrefs.SetInt("SelectedCar" + (selectedCar + 1) + menuSelect + i, 1);
                }
            }
            for (int k = 1; k <= CarColorSelected.Length; k++)
            {
                if (PlayerPrefs.GetInt("SelectedCar" + (selectedCar + 1) + menuSelect + k) == 2)
                {
                    CarColorSelected[k - 1].SetActive(true);
                }
                else
                {
                    CarColorSelected[k - 1].SetActive(false);
                }

            }

        }
        #endregion
        #region Purchase
		// For Car Purchase
        public void CarPurchaseClick(GameObject goAlert)
        {
            // Does nothing for car 0. For cars 1 to 5, having exactly the price is enough and
            // leaves 0 coins. A successful purchase unlocks the car (value 2), makes it
            // SelectedCarMain, and updates the coin text.
            SS.playClickSound();
            int totalCoin = PlayerPrefs.GetInt("TotalCoin");
            if (selectedCar == 1)
            {
                if (totalCoin < Car2Price)
                {
                    NotEnoughAlert.SetActive(true);
                }
                else
                {
                    Debug.Log("Done Purchase");
                    PlayerPrefs.SetInt("TotalCoin", totalCoin - Car2Price);
                    CarLockImage.SetActive(false);
                    CarBuyImage.SetActive(false);
                    PlayerPrefs.SetInt("CRLockCar2", 2);
                    PlayerPrefs.SetInt("SelectedCarMain",selectedCar);
                    MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                }
            }
            else if (selectedCar == 2)
            {
                if (totalCoin < Car3Price)
                {
                     Debug.Log("Not Purchase");
                    NotEnoughAlert.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt("TotalCoin", totalCoin - Car3Price);
                    CarLockImage.SetActive(false);
                    CarBuyImage.SetActive(false);
                    PlayerPrefs.SetInt("CRLockCar3", 2);
                    PlayerPrefs.SetInt("SelectedCarMain", selectedCar);
                    MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                }
            }
            else if (selectedCar == 3)
            {
                if (totalCoin < Car4Price)
                {
                    NotEnoughAlert.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt("TotalCoin", totalCoin - Car4Price);
                    CarLockImage.SetActive(false);
                    CarBuyImage.SetActive(false);
                    PlayerPrefs.SetInt("CRLockCar4", 2);
                    PlayerPrefs.SetInt("SelectedCarMain", selectedCar);
                    MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                }
            }
            else if (selectedCar == 4)
            {
                if (totalCoin < Car5Price)
                {
                    NotEnoughAlert.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt("TotalCoin", totalCoin - Car5Price);
                    CarLockImage.SetActive(false);
                    CarBuyImage.SetActive(false);
                    PlayerPrefs.SetInt("CRLockCar5", 2);
                    PlayerPrefs.SetInt("SelectedCarMain", selectedCar);
                    MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                }
            }
            else if (selectedCar == 5)
            {
                if (totalCoin < Car6Price)
                {
                    NotEnoughAlert.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt("TotalCoin", totalCoin - Car6Price);
                    CarLockImage.SetActive(false);
                    CarBuyImage.SetActive(false);
                    PlayerPrefs.SetInt("CRLockCar6", 2);
                    PlayerPrefs.SetInt("SelectedCarMain", selectedCar);
                    MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                }
            }
        }


		// For Car Color Purchase
        public void ColorPurchase(int CC)
        {
            // Only checks the price at index CC - 1 against the current coins. Nothing is spent
            // here.
            int totalCoin = PlayerPrefs.GetInt("TotalCoin");
            if (totalCoin < ColorPrice[CC - 1])
            {
                IsDone = false;
            }
            else
            {
                IsDone = true;
                CCIndex = CC;
            }
        }

		// For Car Rim Purchase
        public void RimPurchase(int CC)
        {
            // Same check as ColorPurchase, against RimPrice.
            int totalCoin = PlayerPrefs.GetInt("TotalCoin");
            if (totalCoin < RimPrice[CC - 1])
            {
                IsDone = false;
            }
            else
            {
                IsDone = true;
                CCIndex = CC;
            }
        }
		// Ok Click for Not Enough Coin
        public void enoughOkClick()
        {
            // Only closes the not-enough-coins alert.
            SS.playClickSound();
            NotEnoughAlert.SetActive(false);
        }

		// Ok Click When The Need First Paint Or Car Rim
        public void firshUnlockOkClick()
        {
            // Closes FirstUnlockAlert; the colour and rim alerts have their own OK handlers below.
            SS.playClickSound();
            FirstUnlockAlert.SetActive(false);
        }
		// Ok Click When The Need First Paint
        public void firstUnlockColorOkclick()
        {
            // Commits the purchase recorded by ColorPurchase. TotalCoin is read again at this
            // moment, the swatch is unlocked, and the coins are deducted. IsDone and CCIndex are
            // then reset, so a later OK cannot reuse the same result. When IsDone is false, the
            // not-enough-coins alert is shown instead.
            SS.playClickSound();
            if (IsDone)
            {
                int totalcoin = PlayerPrefs.GetInt("TotalCoin");
                CarColorLock[CCIndex].SetActive(false);
                PlayerPrefs.SetInt("Car" + (selectedCar + 1) + "_Color" + (CCIndex + 1), 2);
                PlayerPrefs.SetInt("TotalCoin", totalcoin - ColorPrice[CCIndex - 1]);
                MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                IsDone = false; CCIndex = 0;
                FirstUnlockColorAlert.SetActive(false);
            }
            else
            {
                IsDone = false; CCIndex = 0;
                FirstUnlockColorAlert.SetActive(false);
                NotEnoughAlert.SetActive(true);
            }
        }
		// Ok Click When The Need First Car Rim
        public void firstUnlockRimOkclick()
        {
            // Same commit as the colour handler, but for "_Rim" keys and RimPrice. It hides the
            // lock in CarColorLock, which holds the rim locks while the rim tab is open.
            SS.playClickSound();
            if (IsDone)
            {
                int totalcoin = PlayerPrefs.GetInt("TotalCoin");
                CarColorLock[CCIndex].SetActive(false);
                PlayerPrefs.SetInt("Car" + (selectedCar + 1) + "_Rim" + (CCIndex + 1), 2);
                PlayerPrefs.SetInt("TotalCoin", totalcoin - RimPrice[CCIndex - 1]);
                MainCoinText.text = PlayerPrefs.GetInt("TotalCoin").ToString();
                IsDone = false; CCIndex = 0;
                FirstUnlockRimAlert.SetActive(false);
            }
            else
            {
                IsDone = false; CCIndex = 0;
                FirstUnlockRimAlert.SetActive(false);
                NotEnoughAlert.SetActive(true);
            }
        }
		// This For Inapp Purhase Functionality
		public void InAppPurchaseClick(){
				// The first press only initialises billing; later presses open the in-app alert.
				SS.playClickSound();
			if (inappstart) {
                InAppAlert.SetActive(true);
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
		}
		// Inapp Cancle Click
        public void InAppCancleClick()
        {
            // Re-reads TotalCoin, so any coin change made while the alert was open shows up.
            SS.playClickSound();
            InAppAlert.SetActive(false);
			MainCoinText.text = PlayerPrefs.GetInt ("TotalCoin").ToString();
        }
		// Alert Cancle Click
        public void AlertCancleClick(GameObject goAlert)
        {
            // Hides whichever alert object the button passes in.
            SS.playClickSound();
            goAlert.SetActive(false);
        }
		// Inapp Purchase Button
        public void coinbutton1Click()
        {
            // The four coin buttons and NoaddClick share one pattern. If billing has not been
            // initialised, the press only initialises it, so a second press is needed to start the
            // purchase of that button's product id.
            SS.playClickSound();
			if (inappstart) {
				GameBillingManagerExample.purchase ("com.rentemex.coin500crazy");
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
        }

        /// <summary>
        /// Same pattern as coinbutton1Click, with its own product id.
        /// </summary>
        public void coinbutton2Click()
        {
            SS.playClickSound();
			if (inappstart) {
				GameBillingManagerExample.purchase ("com.rentemex.coin1500crazy");
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
        }

        /// <summary>
        /// Same pattern as coinbutton1Click, with its own product id.
        /// </summary>
        public void coinbutton3Click()
        {
            SS.playClickSound();
			if (inappstart) {
				GameBillingManagerExample.purchase ("com.rentemex.coin3000crazy");
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
        }

        /// <summary>
        /// Same pattern as coinbutton1Click, with its own product id.
        /// </summary>
        public void coinbutton4Click()
        {
            SS.playClickSound();
			if (inappstart) {
				GameBillingManagerExample.purchase ("com.rentemex.coin10000crazy");
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
        }

		/// <summary>
		/// Same pattern as the coin buttons, with the product id for ad removal.
		/// </summary>
		public void NoaddClick(){
			SS.playClickSound();
			if (inappstart) {
				GameBillingManagerExample.purchase ("com.rentemex.noaddcrazy");
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
		}
		// Restore in App Puchased Item
		public void RestoreAds(){
			// This payment manager is initialised on every press, before the inappstart check.
			// Once billing has started, the product id shown is consumed if the inventory lists it
			// as purchased; otherwise an error message is shown.
			GPaymnetManagerExample.init ();
			SS.playClickSound();
			if (inappstart) {
				if (GPaymnetManagerExample.isInited) {
					if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased ("android.test.Purchased")) {
						GPaymnetManagerExample.consume ("android.test.Purchased");
					} else {
						AndroidMessage.Create ("Error", "You do not own product to consume it");
					}
				} else {
					AndroidMessage.Create ("Error", "PaymnetManagerExample not yet inited");
				}
			} else {
				GameBillingManagerExample.init ();
				inappstart = true;
			}
		}
		// For Facebook Link on Coin Button
		public void Coin_Click(){
			// Only shows the panel hidden in Start; FacebookBack_Click hides it again.
			Debug.Log ("yoyoyclick");
			FacebookPanel.SetActive (true);
		}

		public void FacebookBack_Click(){
			FacebookPanel.SetActive (false);
		}
        #endregion
        #endregion
    }

}
