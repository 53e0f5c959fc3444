using UnityEngine;

/// <summary>
/// Instance is set while the window is open.
/// </summary>
public class UI_Wnd_StageInfo : MonoBehaviour {
	public static UI_Wnd_StageInfo Instance;
	public void OnEnable(){
		Instance = this;
	}
	public void OnDisable(){
		Instance = null;
	}
}
