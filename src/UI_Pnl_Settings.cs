using UnityEngine;

/// <summary>
/// Instance is set while the window is open.
/// </summary>
public class UI_Pnl_Settings : MonoBehaviour {
	public static UI_Pnl_Settings Instance;
	public void OnEnable(){
		Instance = this;
	}
	public void OnDisable(){
		Instance = null;
	}
}
