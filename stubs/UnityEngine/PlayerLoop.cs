// Stands in for the Unity engine's player loop: Frame plays one frame in Unity's order, Clear
// empties the scene between runs and Prefab keeps an object out of the scene as a prefab asset.
// These three are the stand-in's own; the editor and the engine do them in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		class Routine {
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float wait;
			public int frame = _frame;
		}
		static int _frame;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroys = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static GameObject Prefab(GameObject go) {
			roots.Remove(go);
			go.prefab = true;
			return go;
		}

		public static void Clear() {
			foreach(var r in roots.ToArray()) Kill(r);
			routines.Clear();
			destroys.Clear();
			Time.timeScale = 1;
		}

		// Start once before a behaviour's first Update; Update; coroutines; animators write their
		// pose; LateUpdate; then the frame's destroys.
		public static void Frame(float dt) {
			// No FixedUpdate, physics or collision messages run here, unlike Unity's frame.
			_frame++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			var all = new List<MonoBehaviour>();
			var anims = new List<Animator>();
			foreach(var r in roots.ToArray()) Collect(r, all, anims);
			foreach(var b in all) {
				if(!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(var b in all) if(Live(b)) Call(b, "Update");
			foreach(var r in routines.ToArray()) {
				// A coroutine started this frame already ran to its first yield.
				if(r.frame == _frame || !routines.Contains(r)) continue;
				if(r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if(r.wait <= 0 || (r.wait -= Time.deltaTime) <= 1e-4f) Step(r);
			}
			foreach(var a in anims) {
				if(a.pose == null) a.pose = a.transform.localRotation;
				a.transform.localRotation = a.pose.Value;
			}
			foreach(var b in all) if(Live(b)) Call(b, "LateUpdate");
			while(destroys.Count > 0) {
				var list = destroys.ToArray();
				destroys.Clear();
				foreach(var o in list) Kill(o);
			}
		}

		static void Collect(GameObject g, List<MonoBehaviour> all, List<Animator> anims) {
			if(!g.active) return;
			foreach(var c in g.components) {
				if(c is MonoBehaviour b) all.Add(b);
				else if(c is Animator a && a.enabled) anims.Add(a);
			}
			foreach(var ch in g.transform.children) Collect(ch.gameObject, all, anims);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e) {
			var r = new Routine { owner = owner };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == (object)owner); }

		// null waits a frame, WaitForSeconds scaled time; a yielded IEnumerator runs nested.
		static void Step(Routine r) {
			r.wait = 0;
			while(r.stack.Count > 0) {
				var e = r.stack.Peek();
				if(!e.MoveNext()) {
					r.stack.Pop();
					continue;
				}
				if(e.Current is IEnumerator nested) {
					r.stack.Push(nested);
					continue;
				}
				if(e.Current is WaitForSeconds w) r.wait = w.seconds;
				return;
			}
			routines.Remove(r);
		}

		internal static void OnEnable(MonoBehaviour b) {
			b.awake = true;
			Call(b, "OnEnable");
		}

		// OnEnable or OnDisable down an object's active children; deactivation stops coroutines.
		internal static void Enable(GameObject g, bool on) {
			foreach(var c in g.components.ToArray()) {
				if(c is MonoBehaviour b && b.enabled) {
					if(on) OnEnable(b);
					else {
						StopCoroutines(b);
						Call(b, "OnDisable");
					}
				}
			}
			foreach(var ch in g.transform.children.ToArray()) if(ch.gameObject.active) Enable(ch.gameObject, on);
		}

		internal static void Call(object target, string name, params object[] args) {
			var key = (target.GetType(), name);
			if(!methods.TryGetValue(key, out var m)) {
				methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			// An exception thrown by a script escapes and stops the whole frame here; Unity logs
			// it and keeps calling the other scripts.
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		static void Kill(Object o) {
			if(o.destroyed) return;
			if(o is GameObject g) {
				foreach(var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
				bool active = g.activeInHierarchy;
				foreach(var c in g.components.ToArray()) Remove(c, active);
				g.active = false;
				g.destroyed = true;
				if(g.transform.parent) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
			}else {
				var c = (Component)o;
				Remove(c, c.gameObject.activeInHierarchy);
			}
		}

		static void Remove(Component c, bool active) {
			c.gameObject.components.Remove(c);
			c.destroyed = true;
			if(c is MonoBehaviour b) {
				StopCoroutines(b);
				if(active && b.enabled) Call(b, "OnDisable");
				if(b.awake) Call(b, "OnDestroy");
			}
		}

		// Clones children and components; references into the original's hierarchy, also in arrays
		// and lists, are pointed into the clone's.
		internal static GameObject Clone(GameObject original) {
			var map = new Dictionary<object, object>();
			var go = Copy(original, null, map);
			go.name = original.name + "(Clone)";
			foreach(var c in map.Values) if(c is Behaviour b) Remap(b, map);
			if(go.activeInHierarchy) Enable(go, true);
			return go;
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(o.name, o.transform.GetType());
			map[o] = go;
			map[o.transform] = go.transform;
			go.active = o.active;
			if(parent) go.transform.SetParent(parent, false);
			go.transform.localPosition = o.transform.localPosition;
			go.transform.localRotation = o.transform.localRotation;
			foreach(var c in o.components) {
				if(c is Transform) continue;
				var k = (Component)c.Copy();
				k.gameObject = go;
				if(k is MonoBehaviour m) m.started = m.awake = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach(var ch in o.transform.children) Copy(ch.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Behaviour c, Dictionary<object, object> map) {
			for(var t = c.GetType(); t != typeof(Behaviour); t = t.BaseType) {
				foreach(var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(c);
					if(v is Array a) {
						var n = (Array)a.Clone();
						for(int i = 0; i < n.Length; i++) n.SetValue(Map(n.GetValue(i), map), i);
						f.SetValue(c, n);
					}else if(v is IList l && f.FieldType.IsGenericType) {
						var n = (IList)Activator.CreateInstance(f.FieldType);
						foreach(var e in l) n.Add(Map(e, map));
						f.SetValue(c, n);
					}else {
						f.SetValue(c, Map(v, map));
					}
				}
			}
		}

		static object Map(object v, Dictionary<object, object> map) {
			return v != null && map.TryGetValue(v, out var m) ? m : v;
		}
	}
}
