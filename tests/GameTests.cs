using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
	// Seed 22 lays two straight roads after the first and then a bend; seed 3 a road the
	// steering helper below follows for over 30 s.
	const int StraightThenBend = 22, LongDrive = 3;

	static Car Endless (int seed, params (string key, int value)[] prefs)
	{
		Start (seed);
		// The prefs go in after Start and before the mode click, so the Game scene reads them when
		// it loads.
		foreach (var p in prefs) PlayerPrefs.SetInt (p.key, p.value);
		Do ("EndlessMode_Click");
		Wait (0.1f);
		return Car.instance;
	}

	/// <summary>From the menu through the level map to the level's run.</summary>
	static Car Run (int level, params (string key, int value)[] prefs)
	{
		Start ();
		PlayerPrefs.SetInt ("CrazyRoad", 123456);
		PlayerPrefs.SetInt ("UnlockLevel", level);
		PlayerPrefs.SetInt ("CountMove", level);
		foreach (var p in prefs) PlayerPrefs.SetInt (p.key, p.value);
		Do ("LevelMode_Click");
		Wait (0.1f);
		// The level number is passed to the click as text.
		Do ("Level_Click", level.ToString ());
		Do ("Go_Click");
		Wait (0.1f);
		return Car.instance;
	}

	/// <summary>Runs frames until the condition holds; false if it never did in that time.</summary>
	static bool Until (Func<bool> condition, float seconds)
	{
		// This steps one frame of Engine.FrameTime at a time and stops early once the condition
		// holds. The last check counts a condition that becomes true on the final step; for
		// example, 3 s at 0.02 s per frame gives at most 150 steps.
		for (float t = 0; t < seconds && !condition (); t += Engine.FrameTime) Engine.Step ();
		return condition ();
	}

	/// <summary>Steers as a player would, with A and D, toward the road 25 ahead.</summary>
	static void Steer (float seconds)
	{
		Car car = Car.instance;
		for (float t = 0; t < seconds; t += Engine.FrameTime) {
			RaycastHit hit;
			float error = 0;
			// The ray points straight down, so the road under the car supplies the frame of
			// reference. If the ray misses, the error stays 0 and both keys are released.
			if (Physics.Raycast (car.transform.position, -Vector3.up, out hit)) {
				Transform road = hit.collider.transform;
				// This finds how far along the road the car already is, in the road's own axes, so
				// the aim point is 25 further along the road's centre line.
				Vector3 ahead = Quaternion.Inverse (road.rotation) * (car.transform.position - road.position);
				Vector3 aim = road.position + road.rotation * new Vector3 (0, 0, ahead.z + 25) - car.transform.position;
				Vector3 v = car.GetComponent<Rigidbody> ().velocity;
				// This is the angle from the velocity to the aim, each measured with Atan2(x, z)
				// from +z toward +x, wrapped into [-180, 180). For example, a raw 350° becomes
				// Repeat(530, 360) - 180 = -10, which holds A.
				error = Mathf.Repeat ((float)(Math.Atan2 (aim.x, aim.z) - Math.Atan2 (v.x, v.z)) * Mathf.Rad2Deg + 180, 360) - 180;
			}
			// Inside ±4° neither key is held, which keeps the car from weaving on a straight road.
			if (error < -4) Engine.Hold (KeyCode.A); else Engine.Release (KeyCode.A);
			if (error > 4) Engine.Hold (KeyCode.D); else Engine.Release (KeyCode.D);
			Engine.Step ();
		}
		// Keys are released at the end so no hold carries into the caller's next frames.
		Engine.Release (KeyCode.A);
		Engine.Release (KeyCode.D);
	}

	static string Material (GameObject g) { return g.GetComponent<Renderer> ().material.name; }
	static float Speed (Car car) { return car.GetComponent<Rigidbody> ().velocity.magnitude; }
	/// <summary>
	/// This wraps the yaw into [-180, 180), so a left turn to 350° reads as -10.
	/// </summary>
	static float Yaw (Car car) { return Mathf.Repeat (car.transform.eulerAngles.y + 180, 360) - 180; }

	[Fact]
	public void SelectedCarInItsPaintStandsUntilTheTap ()
	{
		// Prefs of 3, 2 and 1 are expected to give the car MonsterCar1 with paint texture Paint3
		// and rim texture Rim2.
		Car car = Endless (1, ("SelectedCarMain", 3), ("Car4Color", 2), ("Car4Rim", 1));
		Assert.Equal ("MonsterCar1", car.name);
		Assert.Equal (new[] { "MonsterCar1" }, Scenes.CarNames.Where (n => Object (n).activeSelf));
		Assert.Equal ("MonsterCar1Paint3", car.carMat.mainTexture.name);
		Assert.Equal ("MonsterCar1Rim2", car.rimMat.mainTexture.name);
		Assert.Equal (105, car.maxSpeed);
		Wait (1);
		// Before the tap the car holds its start position for a full second.
		Assert.Equal (new Vector3 (0, 1, 5), car.transform.position);
		Do ("HandClick");
		Assert.False (Object ("HandPanel").activeSelf);
		Assert.Equal (123, Pref ("HandAnimation"));
		Wait (2);
		Assert.True (car.transform.position.z > 100);
		Transform camera = Object ("Main Camera").transform;
		Assert.True (camera.position.z > 50);
		// A dot product of at least 0.98 means the camera looks within about 11° of the car. The
		// upper bound of 1.01 only allows for rounding.
		Assert.InRange (Vector3.Dot (camera.forward, (car.transform.position - camera.position).normalized), 0.98f, 1.01f);
	}

	[Fact]
	public void SpeedTableByLevelBandAboveTwentyAndEndless ()
	{
		// Each entry is (level, speed, mass). Mass rises from 1000 to 2000 at level 9. Levels 21
		// and 22 share 120, so the speed stops rising after 21.
		var table = new[] { (1, 60, 1000), (3, 65, 1000), (4, 70, 1000), (5, 75, 1000), (6, 80, 1000), (8, 85, 1000), (9, 90, 2000),
			(12, 95, 2000), (13, 100, 2000), (16, 105, 2000), (17, 110, 2000), (20, 115, 2000), (21, 120, 2000), (22, 120, 2000) };
		foreach (var (level, speed, mass) in table) {
			Car car = Run (level);
			Assert.Equal (speed, car.maxSpeed);
			Assert.Equal (speed, car.forwardSpeed);
			Assert.Equal (mass, car.GetComponent<Rigidbody> ().mass);
		}
		// Endless mode uses the higher mass.
		Assert.Equal (2000, Endless (1).GetComponent<Rigidbody> ().mass);
	}

	[Fact]
	public void EndlessRoadsChainedFiveAheadInOneColourScheme ()
	{
		Endless (StraightThenBend);
		Assert.Null (GameObject.Find ("FirstLoft"));
		Assert.NotNull (Road (0));
		// Roads 0 to 5 exist and 6 does not: five roads beyond the first.
		Assert.Equal (Enumerable.Range (0, 6), Enumerable.Range (0, 7).Where (n => Road (n)));
		for (int n = 1; n <= 5; n++) {
			// The previous road's end marker, moved out and named after that road.
			GameObject end = Engine.Objects.Single (g => g.name == (n - 1).ToString () && !g.GetComponentInChildren<Loft> ());
			// Each road starts exactly where the previous road's end marker lies, in both position
			// and heading.
			Assert.Equal (end.transform.position, Road (n).transform.position);
			Assert.Equal (end.transform.eulerAngles, Road (n).transform.eulerAngles);
		}
		// Substring(3) drops the first three characters of the skybox name. For example, Sky2
		// leaves 2, so the roads should carry Road2 and the coin ends should carry CoinColor2.
		string scheme = RenderSettings.skybox.name.Substring (3);
		Assert.All (GameObject.FindGameObjectsWithTag ("road"), r => Assert.Equal ("Road" + scheme, Material (r)));
		Assert.All (GameObject.FindGameObjectsWithTag ("coinend"), c => Assert.Equal ("CoinColor" + scheme, Material (c)));
		GameObject gem = GameObject.FindGameObjectWithTag ("GemObj");
		// The gem is expected 8 units above road 3.
		Assert.Equal (Road (3).transform.position + new Vector3 (0, 8, 0), gem.transform.position);
	}

	[Fact]
	public void OldestRoadsDeletedOnceEightExistAndOneGemWaitsAtATime ()
	{
		Car car = Endless (StraightThenBend);
		Do ("HandClick");
		// Reaching index 1 should add road 6 (1 + 5) while keeping one gem waiting.
		Assert.True (Until (() => car.levelObject.currentCarColliderIndex == 1, 3));
		Wait (0.1f);
		Assert.NotNull (Road (6));
		Assert.Single (GameObject.FindGameObjectsWithTag ("GemObj"));
		Assert.True (Until (() => car.levelObject.currentCarColliderIndex == 3, 3));
		Wait (0.1f);
		Assert.NotNull (Road (8));
		// At index 3, roads reach 8 and road 1 is removed, while roads 0 and 2 stay.
		Assert.Null (Road (1));
		Assert.NotNull (Road (2));
		Assert.NotNull (Road (0));
	}

	[Fact]
	public void GemSpinsAndItsTouchRecoloursTheWorld ()
	{
		Car car = Endless (StraightThenBend);
		GameObject gem = GameObject.FindGameObjectWithTag ("GemObj");
		float spin = gem.transform.localEulerAngles.z;
		Wait (0.5f);
		// 50° in 0.5 s is a spin of 100° per second about z, compared to one decimal place.
		Assert.Equal (spin + 50, gem.transform.localEulerAngles.z, 1);
		// This drops the first four characters of the gem's material name. The rest is expected
		// after Sky, Road and CoinColor once the gem is touched.
		string colour = gem.GetComponentInChildren<Renderer> ().material.name.Substring (4);
		Assert.NotEqual ("Sky" + colour, RenderSettings.skybox.name);

		Do ("HandClick");
		// After the tap, the car is given up to 4 s to reach and touch the gem.
		Assert.True (Until (() => RenderSettings.skybox.name == "Sky" + colour, 4));
		Assert.True (car.levelObject.gemonoff);
		Assert.All (GameObject.FindGameObjectsWithTag ("road"), r => Assert.Equal ("Road" + colour, Material (r)));
		Assert.All (GameObject.FindGameObjectsWithTag ("coinend"), c => Assert.Equal ("CoinColor" + colour, Material (c)));
		Assert.All (car.levelObject.Allcoin, c => Assert.Equal ("CoinColor" + colour, Material (c.GetComponentInChildren<Collider> ().gameObject)));
		Wait (5.1f);
		// The touched gem is expected to be destroyed within a further 5.1 s.
		Assert.False (gem);
	}

	[Fact]
	public void GemColourNeverRepeatsTheLast ()
	{
		Endless (1);
		Level level = Level.instance;
		var colours = Enumerable.Range (0, 60).Select (i => {
			level.SpawnColorChanger (level.transform);
			return level.colorChangerGem.GetComponentInChildren<Renderer> ().material;
		}).ToList ();
		// Skip(1).Zip pairs each spawn with the one before it, so every consecutive pair must
		// differ.
		Assert.All (colours.Skip (1).Zip (colours), pair => Assert.NotSame (pair.First, pair.Second));
		// More than 10 distinct materials over 60 spawns rules out a choice that swaps between
		// only two.
		Assert.True (colours.Distinct ().Count () > 10);
	}

	[Fact]
	public void LevelRoadInOrderWithItsCoinsSkyAndProgress ()
	{
		int[] pieces = Scenes.LevelPieces (2);
		Car car = Run (2, ("coinlevel2", 2));
		Assert.Equal ("Sky2", RenderSettings.skybox.name);
		Assert.All (GameObject.FindGameObjectsWithTag ("level"), r => Assert.Equal ("Road2", Material (r)));
		Wait (0.1f);
		var coins = Engine.Objects.Where (g => g.tag == "coin").ToList ();
		Assert.Equal (2 * (pieces.Length - 1), coins.Count);
		// With coinlevel2 set to 2, the first two coins start hidden and the third is shown.
		Assert.Equal (new[] { false, false, true }, coins.Take (3).Select (c => c.activeSelf));

		Do ("HandClick");
		// Integer division gives the percent added per piece; for example, 7 pieces give 14, so
		// the text reads 14% and then 28%.
		int step = 100 / pieces.Length;
		Assert.True (Until (() => car.levelObject.currentCarColliderIndex == 1, 3));
		// The text is read 0.05 s after the index changes, giving the UI time to update.
		Wait (0.05f);
		Assert.Equal (step + "%", Text ("Progress"));
		Assert.True (Until (() => car.levelObject.currentCarColliderIndex == 2, 3));
		Wait (0.05f);
		Assert.Equal (2 * step + "%", Text ("Progress"));
		Assert.True (Until (() => Object ("LevelCompletePanel").activeSelf, 10));
		Assert.Equal ("100%", Text ("Progress"));
		AssertLevelRoad (pieces);
	}

	[Fact]
	public void DrivingThrustDriftSkidAndRoll ()
	{
		Car car = Endless (StraightThenBend);
		Do ("HandClick");
		Wait (1.2f);
		// After 1.2 s of driving the car should be at top speed, with up to 2 over allowed.
		Assert.InRange (Speed (car), car.maxSpeed, car.maxSpeed + 2);
		var rb = car.GetComponent<Rigidbody> ();
		Quaternion wheel = car.wheel1.transform.localRotation;
		Wait (0.02f);
		// The wheel's local rotation changes from one frame to the next while driving.
		Assert.NotEqual (wheel.eulerAngles, car.wheel1.transform.localRotation.eulerAngles);

		Do ("hold", "A");
		Wait (0.4f);
		Assert.True (car.transform.eulerAngles.y < 345);
		Assert.True (rb.drag > 3);
		// The left wheel is expected turned to 330° about up, which is 30° to the left, while A is
		// held.
		Assert.Equal (Quaternion.Euler (0, 330, 0) * Vector3.right, car.leftwheel.transform.localRotation * Vector3.right);
		Assert.NotEqual (0, car.carModel.transform.localEulerAngles.z);
		Assert.True (Object ("Skidmarks").GetComponent<Skidmarks> ().markCount > 10);
		Assert.True (car.skidgas.activeSelf && car.skidgas1.activeSelf);
		Assert.True (Get<AudioSource> ("skid").isPlaying);
		Do ("release", "A");
		Wait (0.04f);
		// Within two 0.02 s frames of the release, drag is back to 0 and the wheel is straight
		// again.
		Assert.Equal (0, rb.drag);
		Assert.Equal (1, (car.leftwheel.transform.localRotation * Vector3.right).x, 2);
		Wait (1);
		// The skid sound is expected stopped within a second of the release.
		Assert.False (Get<AudioSource> ("skid").isPlaying);
	}

	[Fact]
	public void SteeringWaitsThreeStepsAndTouchHalvesSteer ()
	{
		Car car = Run (1);
		var rb = car.GetComponent<Rigidbody> ();
		Do ("HandClick");
		Wait (0.5f);
		// The frame that sees the key, then three physics steps without turning.
		Do ("hold", "D");
		// At 0.02 s per frame, 0.08 s is the frame that sees the key plus three steps, so yaw and
		// drag have not changed yet. On the next step the car turns and drag takes rotationDrag.
		Wait (0.08f);
		Assert.Equal (0, Yaw (car), 3);
		Assert.Equal (0, rb.drag);
		Wait (0.02f);
		Assert.True (Yaw (car) > 1);
		Assert.Equal (car.rotationDrag, rb.drag);
		Do ("release", "D");
		Wait (0.1f);
		float yaw = Yaw (car);

		// A touch at x 100 should steer left and one at x 700 should steer right.
		Do ("touch", "100");
		Wait (0.2f);
		Assert.True (Yaw (car) < yaw - 1);
		Do ("lift");
		Wait (0.1f);
		yaw = Yaw (car);
		Do ("touch", "700");
		Wait (0.2f);
		Assert.True (Yaw (car) > yaw + 1);
		Do ("lift");
		Wait (0.06f);
		// Drag returns to 0 within three frames of the lift.
		Assert.Equal (0, rb.drag);
	}

	[Fact]
	public void WrongWayWarningWhenFacingBack ()
	{
		Car car = Run (1);
		Do ("HandClick");
		// The car is placed on the road facing back (180°).
		car.transform.position = new Vector3 (0, 1, 150);
		car.transform.rotation = Quaternion.Euler (0, 180, 0);
		Wait (0.9f);
		// The warning is expected to appear after about one second facing back, not before 0.9 s
		// and by 1.1 s, and to clear within a frame once the car faces forward again.
		Assert.False (Get<Image> ("WrongWay").enabled);
		Wait (0.2f);
		Assert.True (Get<Image> ("WrongWay").enabled);
		car.transform.rotation = Quaternion.identity;
		Wait (0.02f);
		Assert.False (Get<Image> ("WrongWay").enabled);
	}

	[Fact]
	public void GameSceneStartedWithoutMusicOrSkidmarksStillDrifts ()
	{
		Engine.Reset ();
		// The Game scene is registered again with Skidmarks switched off after it is built, and it
		// is loaded directly rather than through the menu.
		Engine.Register ("Game", () => { Scenes.Game (); GameObject.Find ("Skidmarks").SetActive (false); });
		PlayerPrefs.SetInt ("ModeSelect", 1);
		Engine.Load ("Game");
		// Expects the car to log this line once it finds no active Skidmarks.
		Assert.True (Logged ("No skidmarks object found. Skidmarks will not be drawn"));
		Do ("HandClick");
		Wait (1.2f);
		Do ("hold", "A");
		Wait (0.3f);
		Assert.True (Car.instance.skidgas.activeSelf);
		// Without skidmarks, drifting should still show skid gas and raise drag.
		Assert.True (Car.instance.GetComponent<Rigidbody> ().drag > 0.2f);
	}

	[Fact]
	public void EndlessScoreAndSpeedStepsEveryTenSeconds ()
	{
		Car car = Endless (LongDrive);
		Do ("HandClick");
		Wait (0.1f);
		// Top speed starts at 80 and holds until 10 s. It then steps to 105, and to 110 at 20 s,
		// while Steer keeps the car on the road.
		Assert.Equal (80, car.maxSpeed);
		Steer (9.8f);
		Assert.Equal (80, car.maxSpeed);
		Assert.True (UIManager.score > 3);
		// The Score text is expected to match the static score.
		Assert.Equal (UIManager.score.ToString (), Text ("Score"));
		Steer (0.2f);
		Assert.Equal (105, car.maxSpeed);
		Steer (10);
		Assert.Equal (110, car.maxSpeed);
		Assert.False (Object ("GameOverPanel").activeSelf);
	}

	[Fact]
	public void ScoringStopsInTheAirAndBelowHundred ()
	{
		Car car = Endless (StraightThenBend);
		Do ("HandClick");
		Wait (0.5f);
		// No score is counted in the first half second of the run.
		Assert.Equal (0, UIManager.score);
		// The car is airborne once neither side touches the road; the score is read then and must
		// not change over 2 s in the air.
		Assert.True (Until (() => !car.leftsideTouching && !car.rightsideTouching, 6));
		int score = UIManager.score;
		Assert.True (score > 0);
		Wait (2);
		Assert.Equal (score, UIManager.score);
	}

	[Fact]
	public void CoinsSavedPerLevelAddedToTheRunAndTotalOnce ()
	{
		Car car = Run (1, ("TotalCoin", 10));
		Do ("HandClick");
		// The first coin should be saved to coinlevel1 at once, and should play the coin sound.
		Assert.True (Until (() => Car.cointake == 1, 3));
		Assert.Equal (1, Pref ("coinlevel1"));
		Assert.True (Get<AudioSource> ("coin").isPlaying);
		Assert.True (Until (() => Object ("LevelCompletePanel").activeSelf, 10));
		Assert.Equal (6, Car.cointake);
		Assert.Equal (6, Pref ("coinlevel1"));
		Assert.Equal ("6", Text ("RunCoins"));
		// 10 stored plus 6 from the run gives 16. Waiting 3 s more shows the coins are added only
		// once.
		Assert.Equal (16, Pref ("TotalCoin"));
		Wait (3);
		Assert.Equal (16, Pref ("TotalCoin"));

		Run (1, ("coinlevel1", 6));
		Wait (0.1f);
		// With all 6 coins already saved for level 1, every coin starts hidden.
		Assert.All (Engine.Objects.Where (g => g.tag == "coin"), c => Assert.False (c.activeSelf));
	}

	[Fact]
	public void EndlessCoinsCountForTheRunOnly ()
	{
		Car car = Endless (StraightThenBend, ("TotalCoin", 5));
		Do ("HandClick");
		Assert.True (Until (() => Object ("GameOverPanel").activeSelf, 12));
		Assert.True (Car.cointake >= 6);
		// Endless coins add to TotalCoin, but no per-level key is written.
		Assert.Equal (5 + Car.cointake, Pref ("TotalCoin"));
		Assert.False (PlayerPrefs.HasKey ("coinlevel0"));
	}

	[Fact]
	public void FinishStopsTheCarUnlocksAndFiresTheEffects ()
	{
		Car car = Run (1);
		Do ("HandClick");
		Assert.True (Until (() => Object ("LevelCompletePanel").activeSelf, 10));
		Assert.Equal (2, Pref ("UnlockLevel"));
		Vector3 stop = car.transform.position;
		GameObject[] effects = { car.particle1, car.particle2, car.particle3, car.particle4, car.particle5 };
		float since = 0;
		foreach (var (effect, at) in effects.Zip (new[] { 1f, 2.1f, 3.3f, 4.6f, 6.1f })) {
			// Each effect is checked 0.05 s before its time and 0.15 s after, with since holding
			// the time already waited. For example, the first waits 0.95 s and then 0.2 s, so
			// since is 1.15, and the second then waits 2.1 - 1.15 - 0.05 = 0.9 s.
			Wait (at - since - 0.05f);
			Assert.False (effect.activeSelf);
			Wait (0.2f);
			Assert.True (effect.activeSelf);
			since = at + 0.15f;
		}
		// The car should not move during the whole effects sequence.
		Assert.Equal (stop, car.transform.position);
	}

	[Fact]
	public void UnlockOnlyFromTheHighestLevelAndNeverPast22 ()
	{
		Run (22);
		Do ("HandClick");
		Assert.True (Until (() => Object ("LevelCompletePanel").activeSelf, 15));
		// Completing level 22 leaves the unlock at 22.
		Assert.Equal (22, Pref ("UnlockLevel"));

		Run (1, ("UnlockLevel", 5));
		Do ("HandClick");
		Assert.True (Until (() => Object ("LevelCompletePanel").activeSelf, 10));
		// Completing level 1 when 5 is already unlocked leaves the unlock at 5.
		Assert.Equal (5, Pref ("UnlockLevel"));
	}

	[Fact]
	public void ThreeSecondsInTheAirEndTheRun ()
	{
		Car car = Endless (StraightThenBend);
		Do ("HandClick");
		Assert.True (Until (() => car.FreeFallTimer > 0, 6));
		// The endless speed increase is expected to still be invoking while the car is in the air.
		Assert.True (car.IsInvoking ("CarSpeedIncreaseInfinite"));
		// The run should end between 2.9 s and 3.1 s in the air, cancelling the speed increase and
		// clearing AnimPlay.
		Wait (2.9f);
		Assert.False (Object ("GameOverPanel").activeSelf);
		Wait (0.2f);
		Assert.True (Object ("GameOverPanel").activeSelf);
		Assert.False (car.IsInvoking ("CarSpeedIncreaseInfinite"));
		Assert.False (Car.AnimPlay);
	}

	[Fact]
	public void ShortJumpsDoNotAddUpToAFall ()
	{
		Car car = Run (1);
		Do ("HandClick");
		Wait (0.2f);
		Vector3 road = car.transform.position;
		for (int jump = 0; jump < 4; jump++) {
			// Moving the car 100 along x takes it off the road for 0.9 s; putting it back with
			// zero velocity gives it 0.1 s on the road.
			car.transform.position = road + new Vector3 (100, 0, 0);
			Wait (0.9f);
			car.transform.position = road;
			car.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			Wait (0.1f);
		}
		// Four jumps add up to 3.6 s in the air without a game over, so the air time must restart
		// after each landing.
		Assert.False (Object ("GameOverPanel").activeSelf);
	}

	[Fact]
	public void FallEndsALevelRunToo ()
	{
		Car car = Run (3);
		Do ("HandClick");
		// Holding A for a second is expected to drive the car off level 3.
		Do ("hold", "A");
		Wait (1);
		Do ("release", "A");
		Assert.True (Until (() => Object ("GameOverPanel").activeSelf, 6));
		Assert.False (Object ("LevelCompletePanel").activeSelf);
		// A fall must not complete the level or raise the unlock.
		Assert.Equal (3, Pref ("UnlockLevel"));
	}

	[Fact]
	public void BackRemovesTheMusicAndLoadsTheMenu ()
	{
		Endless (1);
		GameObject music = GameObject.Find ("BGSound");
		Do ("BackClick");
		Wait (0.1f);
		// The old music object is expected destroyed, and the loaded menu should hold exactly one
		// BGSound.
		Assert.False (music);
		Assert.Equal ("Menu", Engine.SceneName);
		Assert.Single (Engine.Objects, g => g.name == "BGSound");
	}

	[Fact]
	public void FpsShownAndSlowFramesCutShadowsDistanceAndObjects ()
	{
		Endless (1);
		Wait (3.2f);
		// At the default frame time the counter reads 50 after 3.2 s, and trees and soft shadows
		// stay on.
		Assert.Equal ("FPS: 50", Text ("FPSText"));
		Assert.True (Object ("Trees").activeSelf);
		Assert.Equal (LightShadows.Soft, Get<Light> ("Directional Light").shadows);

		Endless (1);
		// 0.05 s frames are 20 per second. Nothing is cut at 2.9 s, but by 3.1 s shadows, far
		// clip, trees and clouds are all reduced.
		Engine.FrameTime = 0.05f;
		Wait (2.9f);
		Assert.True (Object ("Clouds").activeSelf);
		Wait (0.2f);
		Assert.Equal ("FPS: 20", Text ("FPSText"));
		Assert.Equal (LightShadows.None, Get<Light> ("Directional Light").shadows);
		Assert.Equal (500, Get<Camera> ("Main Camera").farClipPlane);
		Assert.False (Object ("Trees").activeSelf || Object ("Clouds").activeSelf);
	}
}
