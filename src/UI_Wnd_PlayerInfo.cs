using UnityEngine;

/// <summary>
/// Instance is set while the window is open.
/// </summary>
public class UI_Wnd_PlayerInfo : MonoBehaviour {
	public static UI_Wnd_PlayerInfo Instance;
	public void OnEnable(){
		Instance = this;
	}
	public void OnDisable(){
		Instance = null;
	}
}
