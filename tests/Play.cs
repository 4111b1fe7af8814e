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
}
