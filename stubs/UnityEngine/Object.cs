// Stand-in for the game engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, Coroutine). Not the engine: plain C# written from the calls the scripts in src/ make.
// Positions are world positions; moving or turning a transform carries its children with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		/// <summary>
		/// The original stands for a prefab asset, kept inactive in the scene; the copy comes out active
		/// at the position, its references into the original pointing into the copy.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, position - original.transform.position, map);
			foreach (Component c in map.Values.OfType<Component> ().Where (c => !(c is Transform))) {
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (c);
						Object o = v as Object;
						Array array = v as Array;
						if (!ReferenceEquals (o, null) && map.ContainsKey (o)) {
							f.SetValue (c, map [o]);
						} else if (array != null && typeof (Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
							array = (Array)array.Clone ();
							for (int i = 0; i < array.Length; i++) {
								Object e = array.GetValue (i) as Object;
								if (!ReferenceEquals (e, null) && map.ContainsKey (e)) array.SetValue (map [e], i);
							}
							f.SetValue (c, array);
						}
					}
				}
			}
			copy.transform.rotation = rotation;
			// Every copy is made active here. Unity instead gives the clone the original's own
			// active state, so an inactive original would give an inactive clone.
			copy.SetActive (true);
			return copy;
		}

		static GameObject Copy (GameObject source, Transform parent, Vector3 offset, Dictionary<Object, Object> map) {
			// Each copy keeps its source's name unchanged, unlike Unity, which appends "(Clone)"
			// to the name of the top copied object.
			var go = new GameObject (source.name) { tag = source.tag, active = false };
			go.transform.parent = parent;
			go.transform.position = source.transform.position + offset;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone ();
				k.awoken = k.live = k.started = false;
				go.Attach (k);
				map [c] = k;
			}
			foreach (Transform child in source.transform.children)
				Copy (child.gameObject, go.transform, offset, map);
			go.active = parent != null && source.active;
			return go;
		}

		/// <summary>
		/// Destruction takes effect at once in this stub, with children and components included.
		/// Unity defers it until after the current Update loop, and the object stays usable until
		/// then.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = obj as GameObject;
			if (!obj) return;
			if (go) {
				foreach (Transform child in go.transform.children.ToArray ()) Destroy (child.gameObject);
				foreach (Component c in go.components) {
					Engine.Sleep (c, true);
					c.destroyed = true;
				}
				go.destroyed = true;
				go.transform.parent = null;
				Engine.objects.Remove (go);
			} else {
				Engine.Sleep ((Component)obj, true);
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
		}

		internal void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			Attach (c);
			if (activeInHierarchy) Engine.Wake (c);
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default (T);
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActiveChanged (this, !was);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag (tag);
		}
	}

	public class Component : Object {
		internal bool awoken, live, started;
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag (string tag) {
			return gameObject.CompareTag (tag);
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t; t = t.parent) {
				T c = t.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}

		/// <summary>
		/// Components on inactive objects are collected too, unlike Unity's
		/// GetComponentsInChildren, which skips inactive objects unless it is asked to include
		/// them.
		/// </summary>
		public T[] GetComponentsInChildren<T> () {
			var found = new List<T> (gameObject.components.OfType<T> ());
			foreach (Transform child in transform.children) found.AddRange (child.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (!gameObject.activeInHierarchy) return;
				if (value) Engine.Wake (this);
				else Engine.Sleep (this, false);
			}
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal double wakeAt;
		internal int wakeFrame;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) {
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (co);
			Engine.Step (co);
			return co;
		}

		public Coroutine StartCoroutine (string methodName) {
			Coroutine co = StartCoroutine ((IEnumerator)Engine.Call (this, methodName, null));
			co.methodName = methodName;
			return co;
		}

		public void StopCoroutine (IEnumerator routine) {
			Engine.coroutines.RemoveAll (c => c.owner == this && c.routine == routine);
		}

		public void StopCoroutine (string methodName) {
			Engine.coroutines.RemoveAll (c => c.owner == this && c.methodName == methodName);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				bool was = gameObject.activeInHierarchy;
				if (parentTransform) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value) value.children.Add (this);
				if (was != gameObject.activeInHierarchy) Engine.ActiveChanged (gameObject, !was);
			}
		}

		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 move = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += move;
			}
		}

		public Quaternion rotation {
			get { return worldRotation; }
			set {
				Quaternion turn = value * new Quaternion (-worldRotation.x, -worldRotation.y, -worldRotation.z, worldRotation.w);
				worldRotation = value;
				foreach (Transform child in children) {
					child.position = worldPosition + turn * (child.position - worldPosition);
					child.rotation = turn * child.rotation;
				}
			}
		}

		public Transform root { get { return parent ? parent.root : this; } }
		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}
}
