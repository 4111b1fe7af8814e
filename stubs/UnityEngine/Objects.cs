// Stand-in for the Unity engine (not Unity): objects, the scene graph, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return !aLive || !bLive ? aLive == bLive : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return id; }
		public override string ToString () { return name; }

		internal Object CloneObject ()
		{
			var o = (Object)MemberwiseClone ();
			o.id = ++lastId;
			return o;
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub; any other original fails the cast with an
		/// InvalidCastException, unlike Unity, which clones a component's whole GameObject and
		/// returns the matching component of the copy.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)(Object)Engine.Clone ((GameObject)(Object)original, null, null);
		}
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Engine.Clone ((GameObject)(Object)original, position, rotation);
		}
		public static void Destroy (Object obj, float t = 0) { if (obj) Engine.QueueDestroy (obj, t); }
		public static void DontDestroyOnLoad (Object obj)
		{
			var go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent) go = go.transform.parent.gameObject;
			go.kept = true;
		}
		public static Object FindObjectOfType (Type type)
		{
			return Engine.Active<Component> ().FirstOrDefault (type.IsInstanceOfType);
		}
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.Active<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal bool inScene, kept;
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Engine.Add (this);
			foreach (Type t in components)
				if (!typeof (Transform).IsAssignableFrom (t)) AddComponent (t);
		}
		internal GameObject (GameObject source)
		{
			name = source.name;
			tag = source.tag;
			active = source.active;
		}
		internal void Adopt (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is Transform) transform = (Transform)c;
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value)
		{
			if (value == active) return;
			var before = Subtree ().Where (g => g.activeInHierarchy).ToList ();
			active = value;
			if (value) Engine.Activated (Subtree ().Where (g => g.activeInHierarchy).Except (before));
			else Engine.Deactivated (before);
		}
		internal IEnumerable<GameObject> Subtree ()
		{
			yield return this;
			foreach (Transform c in transform.children.ToList ())
				foreach (GameObject g in c.gameObject.Subtree ()) yield return g;
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null) AddComponent (r.type);
			var c = (Component)Activator.CreateInstance (type);
			Adopt (c);
			if (inScene && activeInHierarchy) Engine.Awaken (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> ()
		{
			return Visible ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
		IEnumerable<GameObject> Visible ()
		{
			yield return this;
			foreach (Transform c in transform.children.ToList ())
				if (c.gameObject.active)
					foreach (GameObject g in c.gameObject.Visible ()) yield return g;
		}

		/// <summary>
		/// The name is compared as a whole here, while Unity treats a name that contains '/' as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.Objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		/// <summary>
		/// A tag that no object carries, defined or not, gives an empty array in this stub, unlike
		/// Unity, which throws a UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		internal virtual Component CloneFor (GameObject owner)
		{
			var c = (Component)CloneObject ();
			owner.Adopt (c);
			return c;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in the stub, so setting it calls no OnEnable or OnDisable, unlike
		/// Unity's enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal string name;
		internal IEnumerator routine;
		internal bool stopped, atEndOfFrame;
		internal int afterFrame;
		internal float until;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine> ();
		internal List<KeyValuePair<string, float[]>> invokes = new List<KeyValuePair<string, float[]>> ();

		internal override Component CloneFor (GameObject owner)
		{
			var c = (MonoBehaviour)base.CloneFor (owner);
			c.awoken = c.started = false;
			c.coroutines = new List<Coroutine> ();
			c.invokes = new List<KeyValuePair<string, float[]>> ();
			return c;
		}

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new KeyValuePair<string, float[]> (methodName, new[] { Time.time + time, repeatRate }));
		}
		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.Key == methodName); }
		public bool IsInvoking (string methodName) { return invokes.Any (i => i.Key == methodName); }

		public Coroutine StartCoroutine (string methodName)
		{
			var c = StartCoroutine ((IEnumerator)Engine.Call (this, methodName));
			c.name = methodName;
			return c;
		}
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			coroutines.Add (c);
			Engine.Resume (this, c);
			return c;
		}
		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in coroutines.Where (c => c.name == methodName)) c.stopped = true;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		internal override Component CloneFor (GameObject owner)
		{
			var t = (Transform)base.CloneFor (owner);
			t.parentTransform = null;
			t.children = new List<Transform> ();
			return t;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 position {
			get { return parentTransform ? parentTransform.rotation * localPos + parentTransform.position : localPos; }
			set { localPos = parentTransform ? Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position) : value; }
		}
		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRot : localRot; }
			set { localRot = parentTransform ? Quaternion.Inverse (parentTransform.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent) newParent.children.Add (this);
			if (worldPositionStays) { position = p; rotation = r; }
		}
		/// <summary>
		/// This stub matches only a direct child's exact name, while Unity's FindChild, like
		/// Transform.Find, also takes a '/'-separated path to deeper children.
		/// </summary>
		public Transform FindChild (string childName) { return children.FirstOrDefault (c => c.name == childName); }

		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void Rotate (Vector3 euler) { localRot = localRot * Quaternion.Euler (euler); }
		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }
		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
