/*
 * Runs the menu scene through the Play helpers and checks first-launch defaults, the car slider,
 * coin purchases, paint and rim choices, sound, the coin store, the leaderboard and Facebook
 * panels, the quit dialog and the mode choice. Most checks read PlayerPrefs and object state right
 * after a simulated click, and Wait advances time for slides, delayed ads and the saved image.
 * Relaunch reloads the menu over preferences already written by Start. Saved flags use 1 for
 * locked or unselected and 2 for owned or selected.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
	static bool Active (string name) { return Object (name).activeSelf; }
	static string Paint (string body) { return Get<Renderer> (body).material.mainTexture.name; }
	static string Clip (string panel) { return Get<Animation> (panel).lastPlayed; }
	static Vector3 Slot (int car) { return Object ("CarSlot" + car).transform.localPosition; }
	/// <summary>
	/// The strip moves 1100 left per step of SelectedCar, so SelectedCar 3 gives -3300.
	/// </summary>
	static float Row () { return ((RectTransform)Object ("CarBack").transform).anchoredPosition.x; }

	/// <summary>Restarts the menu with these settings saved, as a later launch would.</summary>
	static void Relaunch (params (string key, int value)[] prefs)
	{
		foreach (var p in prefs) PlayerPrefs.SetInt (p.key, p.value);
		Engine.Load ("Menu");
	}

	[Fact]
	public void FirstLaunchWritesDefaultsAndShowsTheMenu ()
	{
		Start ();
		for (int car = 2; car <= 6; car++) Assert.Equal (1, Pref ("CRLockCar" + car));
		// Per car, item 1 starts at 2 and items 2 to 4 at 1; for example, Car3_Rim1 is 2 and
		// Car3_Rim2 is 1.
		foreach (string item in new[] { "Car{0}_Color{1}", "Car{0}_Rim{1}", "SelectedCar{0}Color{1}", "SelectedCar{0}Rim{1}" })
			for (int car = 1; car <= 6; car++)
				for (int i = 1; i <= 4; i++) Assert.Equal (i == 1 ? 2 : 1, Pref (string.Format (item, car, i)));
		Assert.Equal ("MonsterCar3Paint1", Paint ("Body6"));
		Assert.Equal ("Car2Rim1", Paint ("Rims2"));
		Assert.Equal ("0", Text ("CoinText"));
		Assert.False (Active ("CarLock"));
		Assert.Equal (0, Row ());
		// With SelectedCar 0, car 6 is parked one step left of the strip.
		Assert.Equal (-1100, Slot (6).x);
		Assert.True (Get<AudioSource> ("music").isPlaying);
		Assert.True (Logged ("Analytics: session started"));
		Assert.Equal (0, Pref ("HandAnimation"));
		// The banner appears between 0.9 and 1.1 seconds after start, not at once.
		Wait (0.9f);
		Assert.False (Logged ("Ads: banner shown"));
		Wait (0.2f);
		Assert.True (Logged ("Ads: banner shown"));
	}

	[Fact]
	public void LaterLaunchKeepsSettingsAndShowsTheLockedCar ()
	{
		Start ();
		// SelectedCar 3 shows car 4, as ColorSlider4 confirms; owning car 3 leaves car 4 locked at
		// price 3000, which is 1000 per SelectedCar step.
		Relaunch (("Car1_Color2", 2), ("CRLockCar3", 2), ("SelectedCar", 3), ("TotalCoin", 70), ("Drift_Car_Sound", 1), ("HandAnimation", 123));
		Assert.Equal (2, Pref ("Car1_Color2"));
		Assert.Equal (2, Pref ("CRLockCar3"));
		Assert.Equal ("70", Text ("CoinText"));
		Assert.True (Active ("CarLock") && Active ("CarBuy"));
		Assert.Equal ("3000", Text ("CarPrice"));
		Assert.Equal (-3300, Row ());
		// Car 4's slot at 3300 cancels the strip's -3300; cars 1 and 2 follow car 6 at 6600 and
		// 7700.
		Assert.Equal (new[] { 6600f, 7700, 2200, 3300, 4400, 5500 }, Enumerable.Range (1, 6).Select (i => Slot (i).x));
		Assert.True (Active ("ColorSlider4"));
		// Drift_Car_Sound 1 means sound off.
		Assert.False (Get<AudioSource> ("music").isPlaying);
		Assert.Equal ("SoundOff", Get<Image> ("SoundImage").sprite.name);
		// HandAnimation is reset to 0 on each load, whatever was saved.
		Assert.Equal (0, Pref ("HandAnimation"));
	}

	[Fact]
	public void SoundToggleFlipsSettingSpriteAndMusic ()
	{
		Start ();
		Do ("SoundOnOffClick");
		Assert.Equal (1, Pref ("Drift_Car_Sound"));
		Assert.Equal ("SoundOff", Get<Image> ("SoundImage").sprite.name);
		Assert.False (Get<AudioSource> ("music").isPlaying);
		Do ("SoundOnOffClick");
		Assert.Equal (0, Pref ("Drift_Car_Sound"));
		Assert.Equal ("SoundOn", Get<Image> ("SoundImage").sprite.name);
		Assert.True (Get<AudioSource> ("music").isPlaying);
	}

	[Fact]
	public void PanelButtonsPlayTheirClips ()
	{
		Start ();
		// Each entry gives a button, the clip it leaves on MainPanel, a panel and that panel's
		// clip; the entries run in order on one menu.
		var buttons = new[] {
			("PlayClick", "MainMenuIn", "UpgradePanel", "UpgradeIn"),
			("UpgradeBackClick", "MainMenuIn", "UpgradePanel", "upgradeOut"),
			("UpgradeClick", "MainMenuOut", "UpgradePanel", "UpgradeIn"),
			("Back_Click", "MainMenuModeBack", "UpgradePanel", "upgradeOut"),
			("pimpMyCarClick", "MainMenuDown", "PimpMyCarPanel", "PimpCarIn"),
			("pimpMyCarBackClick", "MainMenuDownUp", "PimpMyCarPanel", "PimpCarOut") };
		foreach (var (button, main, panel, clip) in buttons) {
			Do (button);
			Assert.Equal (main, Clip ("MainPanel"));
			Assert.Equal (clip, Clip (panel));
		}
		// Switched on by hand so that only the OK click's hiding is tested.
		Object ("CompleteLevelAlert").SetActive (true);
		Do ("CompleteLevelAlertOkClick");
		Assert.False (Active ("CompleteLevelAlert"));
	}

	[Fact]
	public void CarSliderStepsSlidesAndSwitchesSlider ()
	{
		Start ();
		// Left raises SelectedCar from 0 to 1; car 2 is locked, so SelectedCarMain stays 0.
		Do ("LeftSelectCar");
		Assert.Equal (1, Pref ("SelectedCar"));
		Assert.Equal (0, Pref ("SelectedCarMain"));
		Assert.True (Active ("CarLock"));
		Assert.Equal ("1000", Text ("CarPrice"));
		// Both arrows stay disabled while the strip slides, which is part-way at 0.5 seconds and
		// settled by 2.
		Assert.False (Get<Button> ("LeftArrow").interactable || Get<Button> ("RightArrow").interactable);
		Wait (0.5f);
		Assert.InRange (Row (), -1099, -1);
		Wait (1.5f);
		Assert.Equal (-1100, Row ());
		Assert.True (Get<Button> ("LeftArrow").interactable && Get<Button> ("RightArrow").interactable);
		// Car 6's slot jumps from -1100 to 5500, six steps of 1100.
		Assert.Equal (5500, Slot (6).x);
		Assert.False (Active ("ColorSlider1"));
		Assert.True (Active ("ColorSlider2"));
	}

	[Fact]
	public void SliderWrapsAndMainCarMovesOnlyToOwnedCars ()
	{
		Start ();
		// Owning car 6 lets the wrapped step make it the main car; rim mode shows its rim slider
		// instead of its colour slider.
		PlayerPrefs.SetInt ("CRLockCar6", 2);
		Do ("WheelRimChangeClick");
		// Right lowers SelectedCar and wraps from 0 to 5, moving the strip the other way to +1100.
		Do ("RightSelectCar");
		Wait (2);
		Assert.Equal (5, Pref ("SelectedCar"));
		Assert.Equal (5, Pref ("SelectedCarMain"));
		Assert.Equal (1100, Row ());
		Assert.Equal (-2200, Slot (5).x);
		Assert.True (Active ("RimSlider6"));
		Assert.False (Active ("RimSlider1") || Active ("ColorSlider6"));
		// Car 5 is locked, so SelectedCarMain stays 5.
		Do ("RightSelectCar");
		Wait (2);
		Assert.Equal (4, Pref ("SelectedCar"));
		Assert.Equal (5, Pref ("SelectedCarMain"));
		// Left goes from 4 to 5, then wraps from 5 to 0; car 1 has no lock, so the main car
		// returns to 0.
		Do ("LeftSelectCar");
		Wait (2);
		Do ("LeftSelectCar");
		Wait (2);
		Assert.Equal (0, Pref ("SelectedCar"));
		Assert.Equal (0, Pref ("SelectedCarMain"));
		Assert.Equal (0, Row ());
	}

	[Fact]
	public void BuyingWithCoinsEqualToThePrice ()
	{
		Start ();
		// SelectedCar 2 is car 3, priced 2000; coins exactly equal to the price suffice and leave
		// 0.
		Relaunch (("SelectedCar", 2), ("TotalCoin", 2000));
		Do ("CarPurchaseClick");
		Assert.Equal (0, Pref ("TotalCoin"));
		Assert.Equal (2, Pref ("CRLockCar3"));
		Assert.Equal (2, Pref ("SelectedCarMain"));
		Assert.Equal ("0", Text ("CoinText"));
		Assert.False (Active ("CarLock") || Active ("CarBuy") || Active ("NotEnoughAlert"));
	}

	[Fact]
	public void OneCoinShortShowsTheAlertAndChangesNothing ()
	{
		Start ();
		// SelectedCar 5 is car 6, priced 5000, so 4999 coins fall one short.
		Relaunch (("SelectedCar", 5), ("TotalCoin", 4999));
		Do ("CarPurchaseClick");
		Assert.True (Active ("NotEnoughAlert"));
		Assert.Equal (4999, Pref ("TotalCoin"));
		Assert.Equal (1, Pref ("CRLockCar6"));
		Assert.Equal (0, Pref ("SelectedCarMain"));
		Assert.True (Active ("CarLock"));
		Do ("enoughOkClick");
		Assert.False (Active ("NotEnoughAlert"));
	}

	[Fact]
	public void PaintAndRimsOnAnOwnedItem ()
	{
		Start ();
		PlayerPrefs.SetInt ("Car1_Color3", 2);
		PlayerPrefs.SetInt ("Car1_Rim2", 2);
		// Indexes are zero-based: 2 stores Car1Color 2, shows Paint3 and marks Selected3, and only
		// the new colour keeps the selected flag.
		Do ("CarColorClick", "2");
		Assert.Equal (2, Pref ("Car1Color"));
		Assert.Equal ("Car1Paint3", Paint ("Body1"));
		Assert.Equal (new[] { false, false, true, false }, Enumerable.Range (1, 4).Select (i => Active ("Selected" + i)));
		Assert.Equal (2, Pref ("SelectedCar1Color3"));
		Assert.Equal (1, Pref ("SelectedCar1Color1"));

		Do ("WheelRimChangeClick");
		// Rim mode dims the colour picker to alpha 100/255 and marks rim 1; owned rim 2 shows no
		// lock.
		Assert.Equal (100 / 255f, Get<Image> ("ColorPicker").color.a, 3);
		Assert.True (Active ("Selected1") && Active ("Lock3"));
		Assert.False (Active ("Lock2"));
		// Rim index 1 stores Car1Rim 1 and shows texture Car1Rim2.
		Do ("CarRimClick", "1");
		Assert.Equal (1, Pref ("Car1Rim"));
		Assert.Equal ("Car1Rim2", Paint ("Rims1"));
		// Returning to colours restores the marker on colour 3.
		Do ("ColorChangeClick");
		Assert.True (Active ("Selected3"));
	}

	[Fact]
	public void UnlockPricesAndTheLockHiddenAfterBuying ()
	{
		Start ();
		// Locked colour 2 asks first; confirming takes 100 of the 450 coins, unlocks it and
		// refreshes the label.
		Relaunch (("TotalCoin", 450));
		Do ("CarColorClick", "1");
		Assert.True (Active ("FirstUnlockColorAlert"));
		Assert.Equal (450, Pref ("TotalCoin"));
		Do ("firstUnlockColorOkclick");
		Assert.Equal (350, Pref ("TotalCoin"));
		Assert.Equal ("350", Text ("CoinText"));
		Assert.Equal (2, Pref ("Car1_Color2"));
		Assert.False (Active ("Lock2") || Active ("FirstUnlockColorAlert"));

		// Rim 4, index 3, then takes the remaining 350.
		Do ("WheelRimChangeClick");
		Do ("CarRimClick", "3");
		Do ("firstUnlockRimOkclick");
		Assert.Equal (0, Pref ("TotalCoin"));
		Assert.Equal (2, Pref ("Car1_Rim4"));
		Assert.False (Active ("Lock4"));

		// With no coins left, confirming rim 3 shows NotEnoughAlert and leaves the rim locked.
		Do ("CarRimClick", "2");
		Do ("firstUnlockRimOkclick");
		Assert.True (Active ("NotEnoughAlert"));
		Assert.Equal (1, Pref ("Car1_Rim3"));
		Assert.True (Active ("Lock3"));
	}

	[Fact]
	public void LockedCarBlocksPainting ()
	{
		Start ();
		// SelectedCar 1 is locked car 2, so its colour clicks neither save, repaint nor prompt,
		// even for owned colour 2.
		Relaunch (("SelectedCar", 1), ("Car2_Color2", 2));
		Do ("CarColorClick", "1");
		Do ("CarColorClick", "2");
		Assert.False (PlayerPrefs.HasKey ("Car2Color"));
		Assert.Equal ("Car2Paint1", Paint ("Body2"));
		Assert.False (Active ("FirstUnlockColorAlert"));
	}

	[Fact]
	public void CoinStoreAnswersUnpaid ()
	{
		Start ();
		// The first click only initialises billing; the alert appears from the second.
		Do ("InAppPurchaseClick");
		Assert.True (Logged ("Billing: init"));
		Assert.False (Active ("InAppAlert"));
		Do ("InAppPurchaseClick");
		Assert.True (Active ("InAppAlert"));
		// Every coin pack and the no-ads button answer not paid, each in its own log line.
		foreach (string button in new[] { "coinbutton1Click", "coinbutton2Click", "coinbutton3Click", "coinbutton4Click", "NoaddClick" })
			Do (button);
		Assert.Equal (5, Engine.Log.Count (l => l.EndsWith (": not paid")));
		// Cancel rereads TotalCoin, so a value saved meanwhile shows on closing.
		PlayerPrefs.SetInt ("TotalCoin", 25);
		Do ("InAppCancleClick");
		Assert.False (Active ("InAppAlert"));
		Assert.Equal ("25", Text ("CoinText"));
		Do ("RestoreAds");
		Assert.True (Logged ("Message: Error: You do not own product to consume it"));
	}

	[Fact]
	public void LeaderboardConnectsThenShowsAchievements ()
	{
		Start ();
		// The first call only connects; achievements show from the second.
		Do ("ShowLeaderBoard");
		Assert.True (Logged ("Google Play: connect"));
		Assert.False (Logged ("Google Play: achievements shown"));
		Do ("ShowLeaderBoard");
		Assert.True (Logged ("Google Play: achievements shown"));
	}

	[Fact]
	public void FacebookPanelLogInAndShare ()
	{
		Start ();
		Assert.True (Logged ("FB.Init"));
		Do ("Coin_Click");
		Assert.True (Active ("FacebookPanel"));
		Do ("FacebookBack_Click");
		Assert.False (Active ("FacebookPanel"));

		// The file is deleted first so the check sees the one LogIn writes between 0.9 and 1.1
		// seconds later; that image is then posted.
		string image = Path.Combine (Application.persistentDataPath, "image");
		File.Delete (image);
		Do ("LogIn");
		Wait (0.9f);
		Assert.False (File.Exists (image));
		Wait (0.2f);
		Assert.Equal (new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes (image).Take (4));
		Assert.Contains (Engine.Log, l => l.StartsWith ("FB.API POST me/photos"));

		Do ("Coin_Click");
		// A successful share adds 1000 coins, updates both labels and closes the panel.
		Do ("Share");
		Assert.Equal (1000, Pref ("TotalCoin"));
		Assert.Equal ("1000", Text ("CoinText"));
		Assert.Equal ("1000", Text ("FacebookCoinText"));
		Assert.False (Active ("FacebookPanel"));
	}

	[Fact]
	public void FailedShareAddsNothingAndAwakeActivatesAnInitialisedSdk ()
	{
		Start ();
		Do ("Coin_Click");
		// Neither a cancelled nor an errored result adds coins or closes the panel.
		FB.NextShareResult = new Result { Cancelled = true };
		Do ("Share");
		FB.NextShareResult = new Result { Error = "offline" };
		Do ("Share");
		Assert.Equal (0, Pref ("TotalCoin"));
		Assert.True (Active ("FacebookPanel"));
		// Reloading the menu after FB.Init has run logs FB.ActivateApp.
		Engine.Load ("Menu");
		Assert.True (Logged ("FB.ActivateApp"));
	}

	[Fact]
	public void EscapeAsksToQuitInEveryScene ()
	{
		// null checks the menu itself; the others first load the level map and the endless game.
		foreach (string mode in new[] { null, "LevelMode_Click", "EndlessMode_Click" }) {
			Start ();
			if (mode != null) Do (mode);
			Wait (0.1f);
			Do ("press", "Escape");
			Assert.Equal ("Quit App", AndroidDialog.Open.Single ().title);
			Do ("no");
			Assert.False (Engine.QuitRequested);
			Do ("press", "Escape");
			Do ("yes");
			Assert.True (Engine.QuitRequested);
		}
	}

	[Fact]
	public void ModeChoiceLoadsLevelMapOrGame ()
	{
		Start ();
		// ModeSelect records the choice: 0 for the level map, 1 for endless, which loads Game
		// directly.
		Do ("LevelMode_Click");
		Wait (0.1f);
		Assert.Equal ("Level", Engine.SceneName);
		Assert.Equal (0, Pref ("ModeSelect"));

		Start ();
		Do ("EndlessMode_Click");
		Wait (0.1f);
		Assert.Equal ("Game", Engine.SceneName);
		Assert.Equal (1, Pref ("ModeSelect"));
	}
}
