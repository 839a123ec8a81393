// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		/// <summary>Destroyed objects compare equal to null, except the behaviour whose OnDestroy runs, as in the engine.</summary>
		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed && !ReferenceEquals (o, Engine.ending); }
		public static bool operator == (Object a, Object b) { return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return o is Object x ? this == x : o == null && destroyed; }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject original works here: for a component, original as GameObject is
			// null, while Unity copies the component's whole object and returns the copied
			// component.
			GameObject copy = Engine.Copy (original as GameObject);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy as T;
		}

		public static void Destroy (Object obj) { Engine.pendingDestroy.Add (obj); }
		/// <summary>
		/// Unity also accepts a component here; this stub casts the target to GameObject and marks
		/// that object's root.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject).transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }
		/// <summary>The behaviour whose OnDestroy runs is still found.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (go => go.activeInHierarchy && go.live).SelectMany (go => go.components).Where (c => !c.destroyed).Append (Engine.ending).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keepOnLoad, prefab;
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add (this);
			Add (components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ());
			foreach (Type t in components.Where (t => t != typeof (RectTransform))) {
				AddComponent (t);
			}
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>Not destroyed and not part of a prefab.</summary>
		internal bool live { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public void SetActive (bool value)
		{
			active = value;
			Engine.Wake (this);
		}

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public Component AddComponent (Type t)
		{
			Component c = Add ((Component)Activator.CreateInstance (t));
			Engine.Wake (this);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (c => !(c as Object).destroyed); }
		public T[] GetComponents<T> () { return components.OfType<T> ().Where (c => !(c as Object).destroyed).ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> ()
		{
			if (!activeInHierarchy) {
				return new T[0];
			}
			return GetComponents<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default (T);
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour> ()) {
				received |= Engine.Call (mb, methodName, value);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: setting it calls no OnEnable or OnDisable, which Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			c.Advance ();
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame = Engine.frameCount;

		/// <summary>Runs the routine to its next yield, unless what it waits for is still pending.</summary>
		internal void Advance ()
		{
			object wait = routine.Current;
			if (wait is WaitForSeconds w && Time.time < w.until || wait is AsyncOperation op && !op.isDone) {
				return;
			}
			try {
				done = !routine.MoveNext ();
			} catch (Exception e) {
				done = true;
				Debug.LogError (e.ToString ());
			}
			if (routine.Current is WaitForSeconds s) {
				s.until = Time.time + s.seconds;
			}
		}
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] internal Transform parentTf;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentTf; } set { SetParent (value); } }
		public Transform root { get { return parentTf == null ? this : parentTf.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		/// <summary>Keeps the world position and rotation, as Unity does by default.</summary>
		public void SetParent (Transform p)
		{
			// Only position and rotation are restored; localScale stays as it is, so the world
			// scale shifts under a scaled parent, whereas Unity also adjusts the local scale to
			// keep it.
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTf?.children.Remove (this);
			parentTf = p;
			p?.children.Add (this);
			position = pos;
			rotation = rot;
			Engine.Wake (gameObject);
		}

		internal Vector3 lossyScale
		{
			get {
				Vector3 s = parentTf == null ? Vector3.one : parentTf.lossyScale;
				return new Vector3 (s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
		public Vector3 position
		{
			get { return parentTf == null ? localPos : parentTf.TransformPoint (localPos); }
			set { localPos = parentTf == null ? value : parentTf.InverseTransformPoint (value); }
		}
		public Quaternion rotation
		{
			get { return parentTf == null ? localRot : parentTf.rotation * localRot; }
			set { localRot = parentTf == null ? value : parentTf.rotation.inverse * value; }
		}

		Vector3 TransformPoint (Vector3 p)
		{
			return position + rotation * new Vector3 (p.x * lossyScale.x, p.y * lossyScale.y, p.z * lossyScale.z);
		}
		Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 l = rotation.inverse * (p - position);
			Vector3 s = lossyScale;
			return new Vector3 (l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation (Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value, Vector3.up); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation (worldPosition - position, worldUp);
		}
	}

	public class RectTransform : Transform { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
