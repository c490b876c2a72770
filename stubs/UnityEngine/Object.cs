// Stand-in of the Unity engine's API: objects, components and the scene graph.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as in the engine.
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return a && b ? ReferenceEquals (a, b) : !a && !b;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Object other && this == other;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static void Destroy (Object o)
		{
			Engine.destroyQueue.Add (o);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be cloned here; any other Object throws an
			// InvalidCastException, whereas Unity also clones components and assets.
			var copy = Clone ((GameObject)(Object)original, null, map);
			// References inside the clone point at the clone's own objects.
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != null; t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out var mapped))
							f.SetValue (c, mapped);
			return (T)(Object)copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (parent ? original.name : original.name + "(Clone)") { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (var c in original.components.Where (c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone ();
				k.awake = false;
				if (k is MonoBehaviour m)
					m.started = false;
				copy.Add (k);
				map [c] = k;
			}
			foreach (var child in original.transform.children)
				Clone (child.gameObject, copy.transform, map);
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		// Only components of active objects in the scene, never a prefab's.
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.components.Where (c => c.live).OfType<T> ().ToArray ();
		}
	}

	public class Component : Object
	{
		internal bool awake;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		internal bool live {
			get { return !destroyed && !gameObject.asset && gameObject.activeInHierarchy; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		// Runs once the component is live, before any Start.
		internal virtual void Wake ()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Wake ()
		{
			Call ("Awake");
		}

		internal void Call (string message)
		{
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public enum PrimitiveType
	{
		Sphere
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal bool asset, activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			foreach (var text in GetComponentsInChildren<UI.Text> ())
				text.printed = null;
			activeSelf = value;
			// An awakened source that plays on awake starts again when its object is shown.
			foreach (var source in GetComponentsInChildren<AudioSource> ())
				if (source.awake && source.playOnAwake)
					source.Play ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)Add (new T ());
		}

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			Engine.components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// This object and its active children.
		public T[] GetComponentsInChildren<T> ()
		{
			return !activeInHierarchy ? new T[0] : components.OfType<T> ()
				.Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.transform.live);
		}

		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			var primitive = new GameObject (type.ToString ());
			primitive.AddComponent<Renderer> ();
			primitive.AddComponent<SphereCollider> ();
			return primitive;
		}
	}

	// Positions and scales through the parent chain; rotation is kept but not applied.
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				var keep = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = keep;
			}
		}

		public Vector3 lossyScale {
			get { return parent is null ? localScale : Scale (parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent is null ? localPosition : parent.position + Scale (parent.lossyScale, localPosition); }
			set {
				if (parent is null) {
					localPosition = value;
				} else {
					var s = parent.lossyScale;
					var d = value - parent.position;
					localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public void Translate (float x, float y, float z)
		{
			position = position + new Vector3 (x, y, z);
		}

		static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponentAttribute : Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent adds no required component here, unlike Unity,
		/// which adds it along with the script.
		/// </summary>
		public RequireComponentAttribute (Type type)
		{
		}
	}

	/// <summary>
	/// Nothing in these stubs throws it, and a destroyed object's transform and gameObject go on
	/// working, whereas Unity throws this exception when they are used.
	/// </summary>
	public class MissingReferenceException : Exception
	{
	}
}
