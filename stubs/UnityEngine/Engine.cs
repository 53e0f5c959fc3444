// Stands in for the Unity engine: time, input, logging and the components that the game's scripts
// use, with only the members they call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, unscaledDeltaTime, unscaledTime, timeScale = 1;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
	}

	public enum RuntimePlatform { IPhonePlayer, WindowsEditor }

	public static class Application {
		public static RuntimePlatform platform;
	}

	// The device's: set by the host.
	public static class Input {
		public static bool touchPressureSupported;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	// Writes its object's pose each frame: the local rotation it had when it started.
	public class Animator : Behaviour {
		Dictionary<string, bool> _bools;
		internal Quaternion? pose;
		/// <summary>
		/// Any name is kept here; Unity warns on names the controller lacks.
		/// </summary>
		public void SetBool(string name, bool value) { (_bools ??= new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) { return _bools != null && _bools.TryGetValue(name, out var v) && v; }
	}

	public class MeshRenderer : Behaviour {}

	public class Collider : Behaviour {}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Returns camera-local coordinates, not Unity's screen pixels and depth.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return transform.InverseTransformPoint(position); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.TransformPoint(position); }
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	public class AudioListener : Behaviour {}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Stays true until Stop, unlike Unity, where a clip's end clears it.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Behaviour {
		public string text;
	}

	public class InputField : Behaviour {}

	public class Button : Behaviour {}

	public class Toggle : Behaviour {}
}
