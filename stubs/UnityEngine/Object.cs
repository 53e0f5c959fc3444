// Stands in for the Unity engine: its objects, components and scene hierarchy, with only the
// members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;
		public string name {
			get { return this is Component c ? c.gameObject.name : _name; }
			set { _name = value; }
		}
		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool noA = a is null || a.destroyed, noB = b is null || b.destroyed;
			return noA || noB ? noA == noB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		internal Object Copy() { return (Object)MemberwiseClone(); }
		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if(obj) PlayerLoop.destroys.Add(obj); }
		public static GameObject Instantiate(GameObject original) { return PlayerLoop.Clone(original); }
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var go = PlayerLoop.Clone(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
	}

	public sealed class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public GameObject() : this("New Game Object") {}
		public GameObject(string name, params Type[] components) {
			this.name = name;
			// Only RectTransform is honoured; other listed types are not added, unlike Unity,
			// which adds each one.
			transform = Array.IndexOf(components, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform();
			transform.gameObject = this;
			this.components.Add(transform);
			PlayerLoop.roots.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !prefab && !destroyed); } }
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if(was != activeInHierarchy) PlayerLoop.Enable(this, value);
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			// No Awake is ever called here, on adding or on cloning; Unity calls Awake before
			// OnEnable.
			if(c is MonoBehaviour b && activeInHierarchy) PlayerLoop.OnEnable(b);
			return c;
		}
		public T GetComponent<T>() where T : Component {
			foreach(var c in components) if(c is T t) return t;
			return null;
		}
		public T[] GetComponents<T>() where T : Component {
			var l = new List<T>();
			foreach(var c in components) if(c is T t) l.Add(t);
			return l.ToArray();
		}
		// Active objects only, Unity's default.
		public T[] GetComponentsInChildren<T>() where T : Component {
			var l = new List<T>();
			Collect(this, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> l) where T : Component {
			if(!g.active) return;
			l.AddRange(g.GetComponents<T>());
			foreach(var ch in g.transform.children) Collect(ch.gameObject, l);
		}
		public T GetComponentInParent<T>() where T : Component {
			for(var t = transform; t; t = t.parent) if(t.gameObject.GetComponent<T>() is T c) return c;
			return null;
		}
		public static GameObject Find(string name) {
			foreach(var r in PlayerLoop.roots) if(Find(r, name) is GameObject g) return g;
			return null;
		}
		static GameObject Find(GameObject g, string name) {
			if(!g.activeInHierarchy) return null;
			if(g.name == name) return g;
			foreach(var ch in g.transform.children) if(Find(ch.gameObject, name) is GameObject f) return f;
			return null;
		}
		// How the engine and native plug-ins call a script's method by name.
		public void SendMessage(string methodName, object value) {
			// A name that no component has is silently ignored; Unity's default SendMessage logs
			// an error.
			foreach(var c in components.ToArray()) if(c is MonoBehaviour) PlayerLoop.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInChildren<T>() where T : Component {
			var all = gameObject.GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if(_enabled == value) return;
				_enabled = value;
				if(this is MonoBehaviour b && gameObject.activeInHierarchy) {
					if(value) PlayerLoop.OnEnable(b); else PlayerLoop.Call(b, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started, awake;
		/// <summary>
		/// Starts even on an inactive object and runs to its first yield, where Unity refuses with
		/// an error.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { PlayerLoop.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Vector3 position {
			get { return _parent ? _parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = _parent ? _parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return _parent ? _parent.rotation * localRotation : localRotation; }
			set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if(_parent) _parent.children.Remove(this); else PlayerLoop.roots.Remove(gameObject);
			_parent = p;
			if(p) p.children.Add(this); else PlayerLoop.roots.Add(gameObject);
			if(worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if(was != gameObject.activeInHierarchy) PlayerLoop.Enable(gameObject, !was);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		/// <summary>
		/// No scale exists here: points move by rotation and position only, where Unity also
		/// applies scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return rotation * p + position; }
		public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
	}

	public class RectTransform : Transform {}
}
