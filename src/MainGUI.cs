using UnityEngine;

/// <summary>
/// The main menu's GUI; Instance is set while it exists.
/// </summary>
public class MainGUI : MonoBehaviour {
	public static MainGUI Instance;
	public void OnEnable(){
		Instance = this;
	}
	public void OnDestroy(){
		Instance = null;
	}
}
