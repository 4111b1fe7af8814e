/*
 * Checks components that no scene places by adding them to new GameObjects at run time, advancing
 * the simulated clock with Wait and reading back positions, tags, materials and flags. Every test
 * begins with Start from the Play helpers. RoadBuilder goes further: it enters endless mode only
 * to take the prefabs held by Level.instance, calls Engine.Reset, and then builds a lone Level222
 * from those prefabs, so that the builder's road, gem and coin spawning can be checked on its own.
 */
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Components that no scene places, attached at run time as Unity attaches them.</summary>
public class ComponentTests
{

	/// <summary>A Level222 on a new object, wired to the Game scene's prefabs, in a scene holding
	/// only a first road.</summary>
	static Level222 RoadBuilder (int mode, int level)
	{
		Start ();
		Do ("EndlessMode_Click");
		Wait (0.1f);
		// The Level reference is taken before Engine.Reset, and its prefab fields are copied onto
		// the builder only after the reset.
		Level game = Level.instance;
		Engine.Reset ();
		// The prefabs are written after the reset and before the builder is added, so they are
		// already in place when it starts.
		PlayerPrefs.SetInt ("ModeSelect", mode);
		PlayerPrefs.SetInt ("LevelNo", level);
		// The coinlevel value sets how many of the level's first coins start hidden: 1 here gives
		// the first coin inactive, as checked below with false then true.
		PlayerPrefs.SetInt ("coinlevel" + level, 1);
		UnityEngine.Object.Instantiate (game.loftPrefabOptions [0]).name = "FirstLoft";
		var builder = new GameObject ("Roads").AddComponent<Level222> ();
		builder.loftPrefabOptions = game.loftPrefabOptions;
		// This chained assignment gives all three fields the same gem prefab.
		builder.colorChangerGem = builder.mycoins = builder.mycoins1 = game.colorChangerGem;
		builder.levelcount2 = game.levelcount2;
		builder.coinlevelprefab = game.coinlevelprefab;
		builder.skyboxmat = game.skyboxmat;
		builder.levelmat = game.levelmat;
		builder.AllPrefab = game.AllPrefab;
		return builder;
	}

	[Fact]
	public void Level222BuildsEndlessRoadsWithAGemOnEveryThird ()
	{
		Level222 builder = RoadBuilder (1, 0);
		Wait (0.1f);
		// With index 0, roads 0 to 5 exist and 6 to 8 do not, so roads are kept five ahead.
		Assert.Equal (Enumerable.Range (0, 6), Enumerable.Range (0, 9).Where (n => Road (n)));
		// Setting the index stands for the car reaching road 3. The roads then grow to 3 + 5 = 8,
		// and road 1 is the one removed, while road 0 stays.
		builder.currentCarColliderIndex = 3;
		Wait (0.1f);
		Assert.Equal (new[] { 0, 2, 3, 4, 5, 6, 7, 8 }, Enumerable.Range (0, 10).Where (n => Road (n)));
		var gems = GameObject.FindGameObjectsWithTag ("GemObj").Select (g => g.transform.position).ToList ();
		// Expects a gem 8 units above roads 3 and 6, and above no other road.
		Assert.Equal (new[] { Road (3), Road (6) }.Select (r => r.transform.position + new Vector3 (0, 8, 0)), gems);
	}

	[Fact]
	public void Level222BuildsALevelInOrderAndSpawnsCoins ()
	{
		Level222 builder = RoadBuilder (0, 2);
		Wait (0.2f);
		// The level is expected to get two coins for every piece after the first; for example, 5
		// pieces give 8 coins.
		int[] pieces = Scenes.LevelPieces (2);
		AssertLevelRoad (pieces);
		Assert.Equal ("Sky2", RenderSettings.skybox.name);
		Assert.All (GameObject.FindGameObjectsWithTag ("level"), r => Assert.Equal ("Road2", r.GetComponent<Renderer> ().material.name));
		var coins = Engine.Objects.Where (g => g.tag == "coin").ToList ();
		Assert.Equal (2 * (pieces.Length - 1), coins.Count);
		Assert.Equal (new[] { false, true }, coins.Take (2).Select (c => c.activeSelf));

		Transform at = Road (2).transform;
		builder.SpawnCoin (at);
		builder.SpawnCoin1 (at);
		var spawned = GameObject.FindGameObjectsWithTag ("GemObj").Select (g => g.transform.position).ToArray ();
		// Expects SpawnCoin to place a GemObj 10 units up and SpawnCoin1 to place one 10 up and 15
		// along z. Both offsets are in world axes and are not turned with the road.
		Assert.Equal (new[] { at.position + new Vector3 (0, 10, 0), at.position + new Vector3 (0, 10, 15) }, spawned);
	}

	[Fact]
	public void EffectsMoveAndTurnAsWritten ()
	{
		Start ();
		var dir = new GameObject ("Dir").AddComponent<CFX_Demo_RandomDir> ();
		Vector3 e = dir.transform.eulerAngles;
		// Only the yaw is randomised, and it lies in [0, 360).
		Assert.True (e.x == 0 && e.z == 0 && e.y >= 0 && e.y < 360);

		var drift = new GameObject ("Drift").AddComponent<CFX_Demo_RandomDirectionTranslate> ();
		var spin = new GameObject ("Spin").AddComponent<CFX_Demo_RotateCamera> ();
		spin.rotationCenter = new GameObject ("Centre").transform;
		spin.transform.position = new Vector3 (10, 0, 0);
		var move = new GameObject ("Move").AddComponent<CFX_Demo_Translate> ();
		// One second is enough for every added effect to move or turn by a known amount.
		Wait (1);
		Vector3 p = drift.transform.position;
		Assert.True (p.x == 0 && p.y == 0 && p.z > 0 && p.z <= 30);
		// Spin started at (10, 0, 0) around a centre at the origin. After one second it should sit
		// at (10 cos 30°, 0, -10 sin 30°) ≈ (8.66, 0, -5), which is a turn of 30° per second about
		// up.
		Vector3 turned = new Vector3 (10 * (float)System.Math.Cos (System.Math.PI / 6), 0, -5);
		Assert.InRange (Vector3.Distance (turned, spin.transform.position), 0, 0.01f);
		Assert.Equal (0, move.transform.localEulerAngles.x);
		// Move should cover 30 along z in that second while x stays at 0.
		Assert.Equal (30, move.transform.position.z, 2);
		Assert.Equal (0, move.transform.position.x, 3);
		// The rotating flag is static, so it is set back to true before the assertion. If the
		// assertion failed first, the flag would stay false for every later test in the process.
		CFX_Demo_RotateCamera.rotating = false;
		p = spin.transform.position;
		Wait (0.5f);
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal (p, spin.transform.position);
	}

	[Fact]
	public void ParticleHelpersDestroyDeactivateRestartAndUnlock ()
	{
		Start ();
		// The particles are checked every half second: these end at 0.8 and 1.8 s.
		var gone = new GameObject ("Gone").AddComponent<CFX_AutoDestructShuriken> ();
		// The summary's ParticleSystem was never added by the test, so adding the destructor is
		// expected to bring one along.
		gone.GetComponent<ParticleSystem> ().duration = 0.8f;
		var kept = new GameObject ("Kept");
		kept.AddComponent<ParticleSystem> ().duration = 1.8f;
		kept.AddComponent<CFX_AutoDestructShuriken> ().OnlyDeactivate = true;
		// With checks every 0.5 s, the 0.8 s system is removed at 1.0 s: it is still there at 0.9
		// s and gone at 1.1 s.
		Wait (0.9f);
		Assert.True (gone);
		Wait (0.2f);
		Assert.False (gone);
		// Kept ends at 1.8 s, so it should be deactivated at the 2.0 s check, and it should not be
		// destroyed.
		Assert.True (kept.activeSelf);
		Wait (1);
		Assert.True (kept && !kept.activeSelf);

		var fix = new GameObject ("Fix");
		var child = new GameObject ("Sparks");
		child.transform.parent = fix.transform;
		ParticleSystem sparks = child.AddComponent<ParticleSystem> ();
		fix.AddComponent<CFX_ShurikenThreadFix> ();
		// The fix turns off emission on child systems as soon as it is added and turns it back on
		// after one 0.02 s frame.
		Assert.False (sparks.enableEmission);
		Wait (0.02f);
		Assert.True (sparks.enableEmission);
		Assert.True (sparks.IsAlive (true));

		var help = new GameObject ("Help").AddComponent<CFX_InspectorHelp> ();
		help.Locked = true;
		// Unlock is not public, so it is reached through reflection.
		typeof (CFX_InspectorHelp).GetMethod ("Unlock", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (help, null);
		Assert.False (help.Locked);
	}

	[Fact]
	public void PathGizmosListTheChildrenAndJoinThem ()
	{
		Start ();
		var path = new GameObject ("Path").AddComponent<EditorPathScript> ();
		Vector3[] points = { new Vector3 (0, 0, 5), new Vector3 (3, 0, 9), new Vector3 (3, 2, 14) };
		foreach (Vector3 point in points) {
			var waypoint = new GameObject ("Point");
			waypoint.transform.parent = path.transform;
			waypoint.transform.position = point;
		}
		// The second pass runs after path_Objs has been filled from the three children in order.
		Engine.DrawGizmos ();
		Engine.DrawGizmos ();
		Assert.Equal (points, path.path_Objs.Select (t => t.position));
		// Each pass is expected to join the three points with two segments, end to start. Skip(2)
		// leaves only the second pass's pair.
		Assert.Equal (new[] { points [0], points [1], points [1], points [2] }, Gizmos.Lines.Skip (2).SelectMany (l => l));
	}

	[Fact]
	public void ChangeColorStoresTheTargetsAndLeavesTheCar ()
	{
		Start ();
		Do ("EndlessMode_Click");
		Wait (0.1f);
		var changer = Object ("Level").AddComponent<ChangeLevelColor> ();
		changer.car = Car.instance;
		Texture paint = Car.instance.carMat.mainTexture;
		// The arguments are the camera colour, the road colour and a third value of 2. The check
		// is that both colours are stored as targets and the car's texture stays the same object.
		changer.ChangeColor (new Color (0, 0, 1), new Color (1, 0, 0), 2);
		Assert.Equal (new Color (0, 0, 1), changer.targetCameraColor);
		Assert.Equal (new Color (1, 0, 0), changer.targetRoadColor);
		Assert.Same (paint, Car.instance.carMat.mainTexture);
	}
}
