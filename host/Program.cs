// The host: does the engine's part of starting the game. It loads "Menu", then plays the game
// from commands typed one a line (see README.md), printing each log line, scene load and dialog.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Engine.Printed += Console.WriteLine;
		Engine.Load ("Menu");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words [0] == "quit") break;
			try {
				Console.WriteLine (Command (words [0], words.Length > 1 ? words [1].Trim () : null));
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }
	static KeyCode Key (string text) { return (KeyCode)Enum.Parse (typeof (KeyCode), text, true); }

	public static string Command (string name, string arg)
	{
		switch (name) {
		case "wait": Engine.Run (Number (arg)); return "> " + Time.time.ToString ("0.00", CultureInfo.InvariantCulture) + " s";
		case "hold": Engine.Hold (Key (arg)); return "> holding " + arg;
		case "release": Engine.Release (Key (arg)); return "> released " + arg;
		case "press": Engine.Hold (Key (arg)); Engine.Step (); Engine.Release (Key (arg)); Engine.Step (); return "> pressed " + arg;
		case "touch": Engine.Touch (Number (arg)); return "> touching at x " + arg;
		case "lift": Engine.Lift (); return "> lifted";
		case "yes":
		case "no":
			if (AndroidDialog.Open.Count == 0) return "> no dialog is open";
			AndroidDialog.Open.Last ().Answer (name == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
			return "> answered " + name;
		case "show": return Show (arg);
		case "prefs": return string.Join (Environment.NewLine, PlayerPrefs.All.Select (p => p.Key + " = " + p.Value));
		default: return Tap (name, arg);
		}
	}

	/// <summary>Taps the button wired to a public method of a behaviour in the scene.</summary>
	static string Tap (string method, string arg)
	{
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public);
			if (m == null || m.GetParameters ().Length > 1) continue;
			object[] args = null;
			if (m.GetParameters ().Length == 1) {
				// A button passes the argument it is wired with; none given, the type's default.
				Type type = m.GetParameters () [0].ParameterType;
				args = new[] { arg == null ? (type.IsValueType ? Activator.CreateInstance (type) : null)
					: type == typeof (GameObject) ? Engine.Objects.FirstOrDefault (g => g.name == arg) : Convert.ChangeType (arg, type, CultureInfo.InvariantCulture) };
			}
			m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
			return "> " + b.GetType ().Name + "." + method + (arg == null ? "" : " " + arg);
		}
		return "> nothing in the scene has " + method;
	}

	/// <summary>One object: active, pose, and the readable state of its components.</summary>
	public static string Show (string name)
	{
		GameObject g = Engine.Objects.FirstOrDefault (o => o.name == name);
		if (!g) return "> no object is named " + name;
		string text = name + ": active " + g.activeInHierarchy + ", position " + g.transform.position + ", rotation " + g.transform.eulerAngles;
		foreach (Component c in g.GetComponents<Component> ().Where (c => !(c is Transform) || c is RectTransform)) {
			text += Environment.NewLine + "  " + c.GetType ().Name + ":";
			for (Type t = c.GetType (); t != typeof (Component) && t != typeof (Transform); t = t.BaseType) {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				foreach (FieldInfo f in t.GetFields (flags)) text += " " + f.Name + "=" + Format (f.GetValue (c));
				foreach (PropertyInfo p in t.GetProperties (flags).Where (p => p.GetIndexParameters ().Length == 0 && p.PropertyType != typeof (RectTransform)))
					text += " " + p.Name + "=" + Format (p.GetValue (c));
			}
		}
		return text;
	}

	static string Format (object value)
	{
		if (value is Material) {
			var m = (Material)value;
			return m.name + (m.mainTexture ? "(" + m.mainTexture.name + ")" : "");
		}
		if (value is UnityEngine.Object) return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "none";
		if (value is string) return "\"" + value + "\"";
		if (value is IEnumerable) return "[" + string.Join (", ", ((IEnumerable)value).Cast<object> ().Take (8).Select (Format)) + "]";
		return value == null ? "none" : Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
