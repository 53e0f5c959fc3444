using UnityEngine;

/// <summary>
/// The tap control of the ship, with its touch animation.
/// </summary>
public class TapControl : MonoBehaviour {
	public static TapControl Instance;
	public static bool isStoped;
	public Animator TouchAnim;
	public void OnEnable(){
		Instance = this;
	}
	public void OnDestroy(){
		Instance = null;
	}
}
