using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is global, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and plays it through the host's commands.</summary>
public static class Play
{
	public static void Start (int seed = 1)
	{
		Engine.Reset ();
		UnityEngine.Random.InitState (seed);
		Scenes.Register ();
		Engine.Load ("Menu");
	}

	/// <summary>A host command, such as a button tap ("Level_Click", "3") or ("wait", "1").</summary>
	public static string Do (string command, string arg = null) { return Program.Command (command, arg); }
	public static void Wait (float seconds) { Engine.Run (seconds); }

	public static GameObject Object (string name) { return Engine.Objects.First (g => g.name == name); }
	public static T Get<T> (string name) { return Object (name).GetComponent<T> (); }
	public static string Text (string name) { return Get<UnityEngine.UI.Text> (name).text; }
	public static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	public static bool Logged (string line) { return Engine.Log.Contains (line); }

	/// <summary>Road n as the game names it (its root, not the end marker named after it).</summary>
	public static GameObject Road (int n) { return Engine.Objects.FirstOrDefault (g => g.name == n.ToString () && g.GetComponentInChildren<Loft> ()); }

	/// <summary>Roads 1.. are the level's pieces in order, told apart by length, and no road follows.</summary>
	public static void AssertLevelRoad (int[] pieces)
	{
		float[] lengths = { Scenes.ShortLength, Scenes.LongLength, Scenes.CircleLength };
		Assert.Equal (pieces.Select (k => lengths [k] + 1), Enumerable.Range (1, pieces.Length).Select (n => Road (n).GetComponentInChildren<BoxCollider> ().size.z));
		Assert.Null (Road (pieces.Length + 1));
	}
}
