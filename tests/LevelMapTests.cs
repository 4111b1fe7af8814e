/*
 * Drives the level-map scene through the Play helpers and checks progress seeding, lock icons, the
 * map's scroll, the car's moves between level waypoints and the scene changes. ToMap saves its
 * settings after Start and before the LevelMode click, so the map reads them when it loads.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Play;

public class LevelMapTests
{
	/// <summary>From the menu to the level map, with these settings saved beforehand.</summary>
	static void ToMap (params (string key, int value)[] prefs)
	{
		Start ();
		foreach (var p in prefs) PlayerPrefs.SetInt (p.key, p.value);
		Do ("LevelMode_Click");
		Wait (0.1f);
	}
	/// <summary>
	/// Saved with the tests' own progress so that progress is kept; FirstRun leaves it out and
	/// finds both counters seeded to 1.
	/// </summary>
	static readonly (string, int) Played = ("CrazyRoad", 123456);
	static Vector3 Car () { return Object ("LevelCar").transform.position; }
	static Vector3 Path (int level, int waypoint)
	{
		// The name filter drops the Level object's own transform, which GetComponentsInChildren
		// also returns; ElementAt throws when there are too few waypoints.
		return Object ("Level" + level).GetComponentsInChildren<Transform> ().Where (t => t.name == "path").ElementAt (waypoint).position;
	}

	[Fact]
	public void FirstRunSeedsProgressAndShowsTheSelectedCar ()
	{
		// SelectedCarMain 4 is the fifth car, shown as MonsterCar2, and Car5Color 3 shows on it as
		// texture Paint4.
		ToMap (("SelectedCarMain", 4), ("Car5Color", 3));
		Assert.Equal (1, Pref ("CountMove"));
		Assert.Equal (1, Pref ("UnlockLevel"));
		Assert.True (Object ("MonsterCar2").activeSelf);
		Assert.False (Object ("Car1").activeSelf);
		Assert.Equal ("MonsterCar2Paint4", Get<Renderer> ("MonsterCar2").material.mainTexture.name);
		Assert.False (Object ("Lock1").activeSelf);
		Assert.True (Object ("Lock2").activeSelf);
		Assert.Equal (Path (1, 0), Car ());
		Assert.True (Logged ("Ads: banner hidden"));
		Assert.Equal (1, Time.timeScale);
		Wait (3);
		Assert.Equal (Path (1, 0), Car ());
	}

	[Fact]
	public void SeedingOnceAndTheMapScrolledByTheUnlockedLevel ()
	{
		// Levels 7 and 13 share one scroll position, as do 20 and 22; level 22 has no next lock to
		// check.
		foreach (var (unlocked, y) in new[] { (6, 1300), (7, 545), (13, 545), (14, -225), (17, -1000), (20, -1040), (22, -1040) }) {
			ToMap (Played, ("UnlockLevel", unlocked), ("CountMove", unlocked));
			Assert.Equal (unlocked, Pref ("UnlockLevel"));
			Assert.Equal (unlocked, Pref ("CountMove"));
			Assert.Equal (y, Get<UnityEngine.UI.Image> ("Map").rectTransform.anchoredPosition.y);
			Assert.False (Object ("Lock" + unlocked).activeSelf);
			if (unlocked < 22) Assert.True (Object ("Lock" + (unlocked + 1)).activeSelf);
		}
	}

	[Fact]
	public void NewUnlockMovesTheCarAlongThePathOnce ()
	{
		// CountMove one below UnlockLevel is a pending move: CountMove rises to 3 at once, and the
		// car waits at level 2 for at least 0.9 seconds.
		ToMap (Played, ("UnlockLevel", 3), ("CountMove", 2));
		Assert.Equal (3, Pref ("CountMove"));
		Assert.Equal (Path (2, 0), Car ());
		Wait (0.9f);
		Assert.Equal (Path (2, 0), Car ());
		Wait (2);
		Assert.NotEqual (Path (2, 0), Car ());
		Wait (3);
		// The move ends within reachDestination of the last waypoint, the next level's point.
		Assert.InRange (Vector3.Distance (Path (3, 0), Car ()), 0, 3);

		// Reopening with CountMove already at 3 puts the car on level 3 and starts no second move.
		Do ("Back_Click");
		Wait (0.1f);
		Do ("LevelMode_Click");
		Wait (5);
		Assert.Equal (3, Pref ("CountMove"));
		Assert.Equal (Path (3, 0), Car ());
	}

	[Fact]
	public void LevelPickContinueAndBack ()
	{
		ToMap (Played, ("UnlockLevel", 3), ("CountMove", 3));
		// Level 4 is above UnlockLevel 3, so its click saves nothing.
		Do ("Level_Click", "4");
		Assert.False (Object ("AlertPanel").activeSelf);
		Assert.False (PlayerPrefs.HasKey ("LevelNo"));
		Do ("Level_Click", "2");
		Assert.True (Object ("AlertPanel").activeSelf);
		Assert.Equal (2, Pref ("LevelNo"));
		Do ("Cancle_Click");
		Assert.False (Object ("AlertPanel").activeSelf);
		Do ("Go_Click");
		Assert.True (Object ("LoadingPanel").activeSelf);
		Wait (0.1f);
		Assert.Equal ("Game", Engine.SceneName);
		Assert.Equal (2, Pref ("LevelNo"));

		ToMap (Played, ("UnlockLevel", 3), ("CountMove", 3));
		Do ("ContinueClick");
		Wait (0.1f);
		Assert.Equal ("Game", Engine.SceneName);
		Assert.Equal (3, Pref ("LevelNo"));

		ToMap ();
		Do ("Back_Click");
		Wait (0.1f);
		Assert.Equal ("Menu", Engine.SceneName);
	}
}
